using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemTrigger.xaml
    /// </summary>
    public partial class InspectorItemTrigger : UserControl
    {
        public InspectorItemTrigger()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Expects a ValuePropertyTrigger as DataContext; otherwise controlerBind is null.
		/// </summary>
		private void OnClick(object sender, RoutedEventArgs e)
		{
			ValuePropertyTrigger controlerBind = this.DataContext as ValuePropertyTrigger;
			controlerBind.Trigger();
		}

    }
}
