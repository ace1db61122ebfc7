using System.Windows;

namespace Braveren.AppFramework
{
    /// <summary>
    /// A size (System.Windows.Size, as InspectorItemSize binds it) with its presets.
    /// </summary>
    public class ValuePropertySize : ValuePropertyWithPresets<Size>
    {
        public ValuePropertySize(string name, string hint, Size defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }
}
