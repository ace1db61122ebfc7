using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_vistablue
	/// </summary>
	public partial class Resources_vistablue
	{
		/// <summary>
		/// Code-behind for this colour resource dictionary; the colours are defined in its XAML.
		/// </summary>
		public Resources_vistablue()
		{
		}
	}
}
