using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Font editor for a ValuePropertyTextAndFont given as DataContext: its template binds the
    /// text, font family, size, bold and italic of that property.
    /// </summary>
    public class BraverenFontAttributeControl : Control
    {
        static BraverenFontAttributeControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BraverenFontAttributeControl), new FrameworkPropertyMetadata(typeof(BraverenFontAttributeControl)));
        }
    }
}
