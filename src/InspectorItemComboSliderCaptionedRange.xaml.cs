/*
 * Code-behind for a XAML user control: the constructor only loads the control's markup through
 * InitializeComponent, and the class adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Forms = System.Windows.Forms;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemComboSliderCaptionedRange.xaml
    /// </summary>
    public partial class InspectorItemComboSliderCaptionedRange : UserControl
    {
        public InspectorItemComboSliderCaptionedRange()
        {
            InitializeComponent();
        }
    }
}
