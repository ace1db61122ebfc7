using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_Panels3
	/// </summary>
	public partial class Resources_Panels3
	{
		/// <summary>
		/// Code-behind for this panel shape dictionary; its content is defined in the XAML.
		/// </summary>
		public Resources_Panels3()
		{
		}
	}
}
