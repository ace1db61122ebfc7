/*
 * Code-behind for the inspector row that shows a label; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Braveren.AppFramework;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemLabel.xaml
    /// </summary>
    public partial class InspectorItemLabel : UserControl
    {
        public InspectorItemLabel()
        {
            InitializeComponent();
        }
    }
}
