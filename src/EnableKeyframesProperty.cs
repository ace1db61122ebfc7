/*
 * A boolean value property that always uses the "EnableKeyframes" control type, whatever type the
 * caller passes, and carries a color. The color raises a change notification only when it actually
 * changes.
 */
using System;
using System.Runtime.Serialization.Formatters;
using Braveren.AppFramework;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
	[Serializable]
	public class EnableKeyframesProperty : ValuePropertyBool
	{
		Color _Color = Colors.Green;

		public EnableKeyframesProperty(string name, string hint, bool defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ValuePropertyBase.ChangeEventHandler change)
			: base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
		{
			// This replaces the customizedControlType argument already passed to the base
			// constructor.
			CustomizedControlType = "EnableKeyframes";
		}

		public Color ParamColor
		{
			get
			{
				return _Color;
			}
			set
			{
				// The comparison skips the notification when the same color is assigned again.
				if (_Color != value)
				{
					_Color = value;
					OnPropertyChanged("ParamColor");
				}
			}
		}
	}
}
