namespace Braveren.AppFramework.WPF
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EnableKeyframesInspectorItem.xaml
    /// </summary>
    public partial class EnableKeyframesInspectorItem : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the EnableKeyframesInspectorItem class.
        /// </summary>
        public EnableKeyframesInspectorItem()
        {
            // The check box binds to Value of whatever DataContext the inspector supplies, and
            // IsChecked updates it two-way by default.
            InitializeComponent();
        }
    }
}
