using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_boy
	/// </summary>
	public partial class Resources_boy
	{
		/// <summary>
		/// Code-behind for this shape resource dictionary; the resources are defined in its XAML.
		/// </summary>
		public Resources_boy()
		{
		}
	}
}
