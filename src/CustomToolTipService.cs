using System.Windows;
using System.Windows.Data;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Holds the tooltip content of an element until CustomToolTipExtension attaches it.
    /// </summary>
    public static class CustomToolTipService
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.RegisterAttached("Content", typeof(object), typeof(CustomToolTipService), new PropertyMetadata(null));

        public static object GetContent(DependencyObject element)
        {
            return element.GetValue(ContentProperty);
        }

        public static void SetContent(DependencyObject element, object value)
        {
            element.SetValue(ContentProperty, value);
        }
    }

    public static class CustomToolTipExtension
    {
        /// <summary>
        /// Shows the element's CustomToolTipService.Content as its tooltip, following later
        /// changes of that content.
        /// </summary>
        public static void AttachToolTip(FrameworkElement element)
        {
            element.SetBinding(FrameworkElement.ToolTipProperty, new Binding { Path = new PropertyPath(CustomToolTipService.ContentProperty), RelativeSource = RelativeSource.Self });
        }
    }
}
