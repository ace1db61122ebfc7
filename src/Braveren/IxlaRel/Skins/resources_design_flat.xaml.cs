using System.Windows;
using System.Windows.Controls;

namespace Braveren.IxlaRel.Skins
{
	/// <summary>
	/// Interaction logic for Resources_Design_Flat
	/// </summary>
	public partial class Resources_Design_Flat
	{
		/// <summary>
		/// Code-behind for this design resource dictionary; its content is defined in the XAML.
		/// </summary>
		public Resources_Design_Flat()
		{
		}
	}
}
