// A small stand-in written for this project to replace the WPF Toolkit's Accordion control
// (own code, written from the callers in src/SettingsAccordion.cs).
namespace System.Windows.Controls.Primitives
{
    /// <summary>
    /// The header button of an AccordionItem. A click selects that item in its Accordion.
    /// </summary>
    public class AccordionButton : ButtonBase
    {
        static AccordionButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AccordionButton), new FrameworkPropertyMetadata(typeof(AccordionButton)));
        }

        protected override void OnClick()
        {
            base.OnClick();
            AccordionItem item = TemplatedParent as AccordionItem;
            Accordion accordion = item == null ? null : ItemsControl.ItemsControlFromItemContainer(item) as Accordion;
            if (accordion != null)
                accordion.SetCurrentValue(Accordion.SelectedIndexProperty, accordion.ItemContainerGenerator.IndexFromContainer(item));
        }
    }
}
