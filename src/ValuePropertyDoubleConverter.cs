using System;
using System.Globalization;
using System.Windows.Data;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Maps a property value to display or slider units: Convert multiplies by Param, ConvertBack
    /// divides by it. Without a Param the value passes unchanged. The value must be a boxed double.
    /// </summary>
    public class ValuePropertyDoubleConverter : IValueConverter
    {
        public double? Param
        {
            get;
            set;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Param.HasValue ? (double)value * Param.Value : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Param.HasValue ? (double)value / Param.Value : value;
        }
    }
}
