/*
 * Inspector row that edits a string property in a textbox. The property's DisplayLines and
 * MinChars set multi-line mode and a minimum width. Return, focus loss and, when UpDateOnEveryKey
 * is set, every text change push the text to the bound source. Escape restores the text held at
 * focus time. Focusing selects all the text, and the selection handler repeats this once if a
 * later selection change would clear it before any typing.
 */
using Braveren.AppFramework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemText.xaml
    /// </summary>
    public partial class InspectorItemText : UserControl
    {
        /// <summary>
        /// Set after focus so the next selection change selects everything again; typing clears it.
        /// </summary>
        private bool _selectAll;

        public InspectorItemText()
        {
            InitializeComponent();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ValuePropertyString prop = e.NewValue as ValuePropertyString;

            if (prop != null)
            {
                if (prop.DisplayLines > 1)
                {
                    textBox.AcceptsReturn = true;
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                }
                else
                {
                    textBox.AcceptsReturn = false;
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                }

                // Width is measured for MinChars copies of 'x' in this control's font; for
                // MinChars 8, "xxxxxxxx" is measured.
                if (prop.MinChars > 0)
                {
                    // Estimate Width, could not find anything better
                    // http://stackoverflow.com/questions/671968/retrieving-font-name-and-size-in-wpf-textblock
                    // http://stackoverflow.com/questions/85608/does-wpf-have-a-way-of-calculating-the-width-of-the-text-in-a-textbox
                    string averageString = new string('x', prop.MinChars);
                    Typeface face = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
                    FormattedText formattedText = new FormattedText(averageString, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, face, this.FontSize, Brushes.Black);
                    double width = formattedText.Width;
                    this.MinWidth = width;
                }
            }
        }

        /// <summary>
        /// Text held when focus arrived, put back by Escape.
        /// </summary>
        private string _originalText;

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            ValuePropertyBase prop = (sender as TextBox).DataContext as ValuePropertyBase;

            if (prop == null)
            {
                return;
            }

            if (e.Key == Key.Return)
            {
                textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
            if (e.Key == Key.Escape)
            {
                // restore the content
                textBox.Text = _originalText;
            }

            // Changing is set by each other key and cleared by Return or Escape.
            if (prop.UpDateOnEveryKey)
            {
                if (e.Key == Key.Return || e.Key == Key.Escape)
                {
                    prop.Changing = false;
                }
                else
                {
                    prop.Changing = true;
                }
            }

        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {

            // The flag is cleared first so the selection change raised by this SelectAll does
            // nothing.
            _selectAll = false;
            textBox.SelectAll();

            _selectAll = true;
            _originalText = textBox.Text;


        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValuePropertyBase prop = (sender as TextBox).DataContext as ValuePropertyBase;

            if (prop == null)
            {
                return;
            }

            if (prop.UpDateOnEveryKey)
            {
                textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
            // Clearing here keeps a later caret move while typing from selecting all the text.
            _selectAll = false;
        }

        private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // due to the timing issue, also set the selection change handler here
            if (_selectAll == true)
            {
                _selectAll = false;
                textBox.SelectAll();
            }

        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ValuePropertyBase prop = (sender as TextBox).DataContext as ValuePropertyBase;

            if (prop == null)
            {
                return;
            }

            // Leaving the box always ends the edit and pushes the current text.
            prop.Changing = false;

            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
    }
}
