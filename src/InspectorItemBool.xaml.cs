/*
 * Boolean inspector row whose only logic runs after load. It walks up the visual tree and, for an
 * ancestor FrameworkElement named SettingsPanel, gives its CheckBox a translated custom tooltip.
 * Any exception during that walk is caught and dropped, so the row still loads, just without the
 * tooltip.
 */
namespace Braveren.AppFramework.WPF
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Timers;
    using System.Windows.Media;

    public partial class InspectorItemBool : UserControl
    {
        public InspectorItemBool()
        {
            InitializeComponent();

            // The walk waits for Loaded because ancestors exist only once the control sits in the
            // visual tree.
            Loaded += new RoutedEventHandler(InspectorItemBool_Loaded);
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Allow default processing
            base.OnKeyDown(e);
        }

        private void InspectorItemBool_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                DependencyObject depchild = this;
                while ((depchild = VisualTreeHelper.GetParent(depchild)) != null)
                {
                    FrameworkElement fe = depchild as FrameworkElement;


                // This is checked for every ancestor, so each ancestor with that name attaches the
                // tooltip once more.
                if (fe != null && fe.Name == "SettingsPanel") 
                {
                    CustomToolTipService.SetContent(CheckBox, StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_Inspector_InspectorItemBool_BackgroundTooltip"));
                    CustomToolTipExtension.AttachToolTip(CheckBox);
                }
            }
            }
            catch (Exception)
            {
            }
        }

  
    }
}
