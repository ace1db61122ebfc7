/*
 * Gives hosts a bubbling routed event that carries a text box's new text. Any element up the tree
 * can listen for edits without holding a reference to the text box.
 */
using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    public delegate void EditTextChangedEventHandler(object sender, EditTextChangedEventArgs e);

    public class EditTextChangedEventArgs : RoutedEventArgs
    {
        public EditTextChangedEventArgs(RoutedEvent routedEvent, string newText)
            : base(routedEvent)
        {
            NewText = newText;
        }

        public string NewText
        {
            get;
            // Set only by the constructor, so every handler along the route sees the same text.
            private set;
        }
    }

    /// <summary>
    /// A text box that raises the bubbling EditTextChanged event with its new text on every text
    /// change.
    /// </summary>
    public class EditTextControl : TextBox
    {
        public static readonly RoutedEvent EditTextChangedEvent =
            EventManager.RegisterRoutedEvent("EditTextChanged", RoutingStrategy.Bubble, typeof(EditTextChangedEventHandler), typeof(EditTextControl));

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Raised after the base handling, with Text as it is at that moment. It fires on every
            // change, including text set from code.
            RaiseEvent(new EditTextChangedEventArgs(EditTextChangedEvent, Text));
        }
    }
}
