/*
 * Code-behind for a XAML user control whose constructor only loads its markup through
 * InitializeComponent; all of its content and behaviour are in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Microsoft.Win32;
using Forms = System.Windows.Forms;


namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemFolderPath.xaml
    /// </summary>
    public partial class InspectorItemFolderPath : UserControl
    {
        public InspectorItemFolderPath()
        {
            InitializeComponent();
        }
    }
}
