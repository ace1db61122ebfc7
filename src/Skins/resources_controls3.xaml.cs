using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_Controls3
	/// </summary>
	public partial class Resources_Controls3
	{
		/// <summary>
		/// Code-behind for this control shape dictionary; its styles are defined in the XAML.
		/// </summary>
		public Resources_Controls3()
		{
		}
	}
}
