using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_greystandard
	/// </summary>
	public partial class Resources_greystandard
	{
		/// <summary>
		/// Code-behind for this colour resource dictionary; its values are defined in the XAML.
		/// </summary>
		public Resources_greystandard()
		{
		}
	}
}
