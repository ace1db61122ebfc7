using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_Panels2
	/// </summary>
	public partial class Resources_Panels2
	{
		/// <summary>
		/// Code-behind for this panel shape dictionary; its entries are defined in the XAML.
		/// </summary>
		public Resources_Panels2()
		{
		}
	}
}
