using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ActivateParameterInspectorItem.xaml
    /// </summary>
    public partial class ActivateParameterInspectorItem : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ActivateParameterInspectorItem class
        /// </summary>
        public ActivateParameterInspectorItem()
        {
            // The toggle button's IsChecked is bound to Value of the supplied DataContext and
            // writes changes back two-way by default.
            InitializeComponent();
        }
    }
}
