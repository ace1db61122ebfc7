/*
 * Converts colors between System.Drawing and WPF media types for data binding, copying the alpha,
 * red, green and blue channels unchanged in both directions.
 */
namespace Braveren.AppFramework.WPF
{
  using System;
  using System.Globalization;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Media;

  [ValueConversion(typeof(System.Drawing.Color), typeof(Color))]
  public class DrawingColorToMediaColorConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The value is unboxed directly, so a null or non-Drawing color input throws instead of
      // producing a fallback color.
      System.Drawing.Color c = (System.Drawing.Color)value;
      return Color.FromArgb(c.A, c.R, c.G, c.B);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      System.Windows.Media.Color c = (System.Windows.Media.Color)value;
      return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
    }

    #endregion
  }

}
