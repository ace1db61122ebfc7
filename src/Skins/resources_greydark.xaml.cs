using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_greydark
	/// </summary>
	public partial class Resources_greydark
	{
		/// <summary>
		/// Code-behind for this colour resource dictionary; the values are defined in its XAML.
		/// </summary>
		public Resources_greydark()
		{
		}
	}
}
