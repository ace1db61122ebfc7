/*
 * Turns a ValuePropertyBase into a string key made of a base name, an underscore and the
 * property's nesting depth, so each depth maps to its own name. The base is
 * "InspectorFirstColumnName" unless the converter parameter is a string, which replaces it. Values
 * of any other type give UnsetValue, and conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

using Braveren.AppFramework;

namespace Braveren.AppFramework.WPF
{
/// ///////////////////////////////////////////////////////////////
//
// Converter for first column name
//
[ValueConversion(typeof(Braveren.AppFramework.ValuePropertyBase), typeof(String))]
public class InspectorFirstColumnNameConverter : System.Windows.Data.IValueConverter
{
	/// ///////////////////////////////////////////////////////////////
	//
	// Convert
	//
	public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		if (value == null || !(value is ValuePropertyBase))
			return DependencyProperty.UnsetValue;

		string BaseString = "InspectorFirstColumnName";
        
		// use user defined string if parameter is string
		if (parameter != null && parameter is string)
			BaseString = (parameter)as string;

		// get the hierarchy level
		ValuePropertyBase prop = value as ValuePropertyBase;
		int level = 0;
		// Counts ancestors up the Parent chain: a top-level property gives 0 and a grandchild
		// gives 2, so with the default base a grandchild yields "InspectorFirstColumnName_2".
		for (ValuePropertyBase curParent = prop.Parent; curParent != null; curParent = curParent.Parent)
			level++;

		return BaseString + "_" + level;

	}	// Convert


	/// ///////////////////////////////////////////////////////////////
	//
	// ConvertBack
	//
	public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		return DependencyProperty.UnsetValue;
	}	// ConvertBack


}	// class InspectorFirstColumnNameConverter : IValueConverter

}
