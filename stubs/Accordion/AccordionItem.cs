// A small stand-in written for this project to replace the WPF Toolkit's Accordion control
// (own code, written from the callers in src/SettingsAccordion.cs).
namespace System.Windows.Controls
{
    /// <summary>
    /// The container of one Accordion item: its header in an AccordionButton, its content shown
    /// only while IsSelected (see themes/generic.xaml).
    /// </summary>
    public class AccordionItem : HeaderedContentControl
    {
        private static readonly DependencyPropertyKey IsSelectedPropertyKey = DependencyProperty.RegisterReadOnly("IsSelected",
                                                                                                                  typeof(bool),
                                                                                                                  typeof(AccordionItem),
                                                                                                                  new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsSelectedProperty = IsSelectedPropertyKey.DependencyProperty;

        static AccordionItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AccordionItem), new FrameworkPropertyMetadata(typeof(AccordionItem)));
        }

        /// <summary>
        /// Set by the owning Accordion.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            internal set
            {
                SetValue(IsSelectedPropertyKey, value);
            }
        }
    }
}
