using System.Collections.ObjectModel;

namespace Braveren.AppFramework
{
    /// <summary>
    /// A named value offered in a presets list. A custom preset stands for a value typed by the
    /// user; IsOverriden marks one whose Value applies when chosen.
    /// </summary>
    public class ValuePropertyPreset<T>
    {
        public string Name { get; set; }
        public T Value { get; set; }
        public bool IsCustom { get; set; }
        public bool IsOverriden { get; set; }
    }

    /// <summary>
    /// A typed value with a list of presets to choose it from.
    /// </summary>
    public abstract class ValuePropertyWithPresets<T> : ValueProperty<T>
    {
        private readonly ObservableCollection<ValuePropertyPreset<T>> _presets = new ObservableCollection<ValuePropertyPreset<T>>();

        protected ValuePropertyWithPresets(string name, string hint, T defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }

        public ObservableCollection<ValuePropertyPreset<T>> Presets
        {
            get { return _presets; }
        }
    }

    public class ValuePropertyFramerate : ValuePropertyWithPresets<double>
    {
        public ValuePropertyFramerate(string name, string hint, double defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }
}
