/*
 * Value converters for a percentage display: a text label, a text colour chosen by threshold, and
 * the large-arc flag and end point of a progress arc on a circle of radius 10 around (10, 10).
 */
namespace Braveren.AppFramework.WPF.Skins
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class ValuePercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            double result = (double)value;
            // Uses the thread's current culture rather than the culture argument, so 42.5 becomes
            // "42.5%" or "42,5%".
            string percent = result.ToString();
            percent += "%";
            return percent;


        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ValuePercentColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            double percent = (double)value;

            // Values above 48 get black; everything else, NaN included, gets white.
            if (!(percent > 48)) return "white";
            else
                return "black";
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ValueMinMaxIsLargeArcConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            double value = (double)values[0];
            double min = (double)values[1];
            double max = (double)values[2];

            // True once the value covers half the range, for example 50 of 0 to 100, since an arc
            // over 180 degrees needs the large-arc flag.
            return value*2 >= max-min;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ValueMinMaxToPointConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            double value = (double)values[0];
            double min = (double)values[1];
            double max = (double)values[2];

            // Converts the fraction of the range to degrees; for example, 25 of 0 to 100 gives 90.
            double ang = (value) / (max-min) * 360;

            // A full circle would put the end point on the start point, so the angle is pulled
            // just short of 360.
            if (ang == 360) ang = 359.999;

            // Shifting by -90 puts zero at the top, and with y growing downward the angle runs
            // clockwise; for example, 90 degrees becomes 0 radians, giving the point (20, 10).
            ang = ang - 90;
            ang = ang * (Math.PI / 180.0);

            double x = 10 + 10 * Math.Cos(ang);
            double y = 10 + 10 * Math.Sin(ang);

            Point result = new Point(x,y);
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
