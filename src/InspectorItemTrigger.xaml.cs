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
		/// Expects a ValuePropertyTrigger as DataContext; otherwise the trigger is null.
		/// </summary>
		private void OnClick(object sender, RoutedEventArgs e)
		{
			ValuePropertyTrigger trigger = this.DataContext as ValuePropertyTrigger;
			trigger.Trigger();
		}

    }
}
