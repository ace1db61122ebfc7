using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_silver
	/// </summary>
	public partial class Resources_silver
	{
		/// <summary>
		/// Code-behind for this colour resource dictionary; the brushes and colours are defined in
		/// the XAML.
		/// </summary>
		public Resources_silver()
		{
		}
	}
}
