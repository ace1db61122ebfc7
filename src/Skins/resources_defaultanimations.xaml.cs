using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
	/// <summary>
	/// Interaction logic for Resources_DefaultAnimations
	/// </summary>
	public partial class Resources_DefaultAnimations
	{
		/// <summary>
		/// Code-behind for this animation resource dictionary; the storyboards are defined in its
		/// XAML.
		/// </summary>
		public Resources_DefaultAnimations()
		{
		}
	}
}
