/*
 * Code-behind for the inspector row that shows an item list; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Braveren.AppFramework;


namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemList.xaml
    /// </summary>
    public partial class InspectorItemList : UserControl
    {
        public InspectorItemList()
        {
            InitializeComponent();

        }

    }


}
