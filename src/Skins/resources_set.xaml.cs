using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_set
	/// </summary>
	public partial class Resources_set
	{
		/// <summary>
		/// Code-behind for this colour resource dictionary; all entries are defined in its XAML.
		/// </summary>
		public Resources_set()
		{
		}
	}
}
