/*
 * Two binding converters: one wraps a Color in a SolidColorBrush, the other maps a bool to Visible
 * or Hidden and back. Null input or input of any other type yields DependencyProperty.UnsetValue.
 */
using System;

namespace Braveren.AppFramework.WPF
{
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

	/// <summary>
	/// A simple Value Converter converting color -> brush
	/// </summary>
	[ValueConversion(typeof(Color), typeof(Brush))]
	public class ColorToBrushConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null or non-Color input returns UnsetValue, which WPF binding treats as no value
			// produced.
			if (value == null || (value.GetType() != typeof(Color)))
			{
				return DependencyProperty.UnsetValue;
			}

			return new SolidColorBrush((Color)value);
		}

		/// <summary>
		/// Brushes are not turned back into colors; every call returns UnsetValue.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return DependencyProperty.UnsetValue;
		}
	}

	/// <summary>
	/// A simple Value Converter converting boolean -> Visibility
	/// </summary>
	[ValueConversion(typeof(bool), typeof(Visibility))]
	public class BooleanToHiddenVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || (value.GetType() != typeof(bool)))
			{
				return DependencyProperty.UnsetValue;
			}

			bool boolean = (bool)value;

			// False maps to Hidden, not Collapsed, so the element keeps its layout space.
			return boolean ? Visibility.Visible : Visibility.Hidden;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || (value.GetType() != typeof(Visibility)))
			{
				return DependencyProperty.UnsetValue;
			}

			Visibility visibility = (Visibility)value;

			return visibility == Visibility.Visible;
		}
	}
}
