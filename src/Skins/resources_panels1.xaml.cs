using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_Panels1
	/// </summary>
	public partial class Resources_Panels1
	{
		/// <summary>
		/// Code-behind for this panel shape dictionary; its resources are defined in the XAML.
		/// </summary>
		public Resources_Panels1()
		{
		}
	}
}
