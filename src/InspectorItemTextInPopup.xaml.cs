/*
 * Edits a string value in a text box shown in a popup. A mouse press on the placeholder opens the
 * popup and focuses the box, and losing focus pushes the text to the source and closes the popup.
 * Return pushes the text, and Escape restores the text saved when focus arrived. The inClick flag,
 * set and cleared by preview mouse down and up, marks preview lost-focus events handled during a
 * click, keeping the popup open. A data context change sizes the box from DisplayLines and
 * MinChars.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemTextInPopup.xaml
    /// </summary>
    public partial class InspectorItemTextInPopup : UserControl
    {
        /// <summary>
        /// True between a preview mouse down and up on the text box; while set, preview lost-focus
        /// events are marked handled.
        /// </summary>
        private bool inClick = false;
        /// <summary>
        /// Text captured when the box gains focus, restored by Escape.
        /// </summary>
        string _originalText;
        public InspectorItemTextInPopup()
        {
            InitializeComponent();
        }

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var pvs = e.NewValue as ValuePropertyString;
			if (pvs != null)
			{
				// Multi-line values accept Return as a newline and get an automatic scroll bar;
				// single-line ones hide it.
				textBox.AcceptsReturn = (pvs.DisplayLines > 1);
				textBox.VerticalScrollBarVisibility = (pvs.DisplayLines > 1) ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;

				if (pvs.MinChars > 0)
				{
					string temp_minWidth = new String('X', pvs.MinChars); // FormattedText doesn't do whitespace.. so insert another char that has the same metrics as whitespace, and then just count that char.
					Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
					FormattedText ft = new FormattedText(temp_minWidth, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, this.FontSize, System.Windows.Media.Brushes.Black);
					
					// Example: MinChars 5 measures XXXXX in this control's font, and that width
					// becomes the control's minimum.
					this.MinWidth = ft.Width; 
				}

				if (pvs.DisplayLines > 1)
				{
					// Builds one X per line joined by newlines, so DisplayLines 3 gives three
					// lines, whose measured height caps the text box.
					string temp_maxHeight = "X";
					for (int i=1;i<pvs.DisplayLines;++i)
						temp_maxHeight += "\nX";
					Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
					FormattedText ft = new FormattedText(temp_maxHeight, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, this.FontSize, System.Windows.Media.Brushes.Black);
					textBox.MaxHeight = ft.Height;
				}
			}
		}

		private void TextBox_nf_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
			Part_Popup.IsOpen = true;

			Keyboard.Focus(textBox);
			e.Handled = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
			var svp = (sender as TextBox).DataContext as ValuePropertyBase;
			if (svp == null) return;

			if (e.Key == Key.Return)
				textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

			if (e.Key == Key.Escape)
				textBox.Text = _originalText;

			// With per-key updates, typing marks the value as changing and Return or Escape ends
			// it.
			if (svp.UpDateOnEveryKey)
			{
				if (e.Key == Key.Return || e.Key == Key.Escape)
				{
					svp.Changing = false;
				}
				else
				{
					svp.Changing = true;
				}
			}
        }

		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			_originalText = textBox.Text;
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
			var svp = (sender as TextBox).DataContext as ValuePropertyBase;
			if (svp == null) return;

			if (svp.UpDateOnEveryKey)
				textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

		private void TextBox_LostFocus(object sender,  KeyboardFocusChangedEventArgs e)
		{
            var svp = (sender as TextBox).DataContext as ValuePropertyBase;
            if (svp == null) return;

            svp.Changing = false;

		    textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

			Part_Popup.IsOpen = false;
		}


		private void TextBox_PreviewLostFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			e.Handled = inClick;
		}

		private void TextBox_Preview_MouseDown(object sender, MouseButtonEventArgs e)
		{
			inClick = true;
		}

		private void TextBox_Preview_MouseUp(object sender, MouseButtonEventArgs e)
		{
			inClick = false;
		}
	}
}
