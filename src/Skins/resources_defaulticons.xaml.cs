using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_DefaultIcons
	/// </summary>
	public partial class Resources_DefaultIcons
	{
		/// <summary>
		/// Code-behind for this icon resource dictionary; the icons are defined in its XAML.
		/// </summary>
		public Resources_DefaultIcons()
		{
		}
	}
}
