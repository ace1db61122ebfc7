/*
 * Flags the slider's bound value property as changing between mouse press and release, so a drag
 * is bracketed by these two handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
	/// <summary>
	/// Interaction logic for InspectorItemSliderDiscrete.xaml
	/// </summary>
	public partial class InspectorItemSliderDiscrete : UserControl
    {
		public InspectorItemSliderDiscrete()
		{
		    InitializeComponent();
		}

		/// <summary>
		/// Relies on the data context being a ValuePropertyBase.
		/// </summary>
		private void Slider_MouseDown(object sender, MouseButtonEventArgs e)
		{
			var svp = (sender as Slider).DataContext as ValuePropertyBase;
			svp.Changing = true;
		}

		private void Slider_MouseUp(object sender, MouseButtonEventArgs e)
		{
			var svp = (sender as Slider).DataContext as ValuePropertyBase;
			svp.Changing = false;
		}
	}
}
