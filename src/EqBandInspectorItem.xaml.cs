using System.Windows;
using System.Windows.Controls;

using Braveren.AppFramework;
using Braveren.AppFramework.WPF;


namespace Braveren.AppFramework.WPF
{
	/// <summary>
	/// Inspector item customization for the EQ bands
	/// Interaction logic for EqBandInspectorItem.xaml
	/// </summary>
	public partial class EqBandInspectorItem : UserControl
	{
		/// <summary>
		/// Holds no content; the XAML declares none.
		/// </summary>
		public EqBandInspectorItem()
		{
			InitializeComponent();
		}
	}
}
