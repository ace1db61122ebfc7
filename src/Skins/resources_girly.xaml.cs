using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_girly
	/// </summary>
	public partial class Resources_girly
	{
		/// <summary>
		/// Code-behind for this colour resource dictionary; its entries are defined in the XAML.
		/// </summary>
		public Resources_girly()
		{
		}
	}
}
