/*
 * Hosts an entry-list text box that edits the string list of a ValuePropertyMultiEntryString, with
 * a suggestion popup filled from the property's predefined entries. Attaching a data context binds
 * the StringList dependency property two-way to the property's Value, and StringList changes are
 * copied into textBox.Entries. Edits flow back to the property when focus leaves, or on every
 * entries change when UpDateOnEveryKey is set. The inAttachDataContext flag blocks that write-back
 * while attach or detach resets the text box. Caret moves refilter the suggestions, and key and
 * mouse handlers step through and apply them while the popup is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Braveren.AppFramework;
using Braveren.AppFramework.WPF;


namespace Braveren.AppFramework.WPF
{
	public partial class InspectorItemMultiEntryString : UserControl, INotifyPropertyChanged
	{
		/// ///////////////////////////////////////////////////////////////
		//
		// member variables
		// 
		List<String> predefStrings = new List<string>();
		/// <summary>
		/// Replaced as a whole by UpdateAutoCompleteStrings, which then raises PropertyChanged for
		/// AutoCompleteStrings so bindings read the new list.
		/// </summary>
		List<String> autoCompleteStrings = new List<string>();
		
		/// ///////////////////////////////////////////////////////////////
		//
		// Constructor
		// 
		public InspectorItemMultiEntryString()
		{
            this.InitializeComponent();

            // If the DataContext is not yet a ValuePropertyMultiEntryString, AttachDataContext
            // returns without binding anything.
            this.AttachDataContext(this.DataContext);
            // OnTextBoxChanged reacts only to the text box's Entries notifications.
            this.textBox.PropertyChanged += new PropertyChangedEventHandler(OnTextBoxChanged);
        }


		/// ///////////////////////////////////////////////////////////////
		//
		// INotifyPropertyChanged
		//   
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The old context is detached first, so its binding and predefined list are cleared before
		/// the new ones are set; each step does nothing for a value that is not a
		/// ValuePropertyMultiEntryString.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			this.DetachDataContext(e.OldValue);
			this.AttachDataContext(e.NewValue);
		}


		/// ///////////////////////////////////////////////////////////////
		//
		// AttachDataContext
		// 
		bool inAttachDataContext = false;
		private void AttachDataContext(object dc)
		{
			ValuePropertyMultiEntryString str = dc as ValuePropertyMultiEntryString;
			if (str == null)
				return;
            
			// Stays set for the whole method, so Entries changes raised while binding are not
			// written back by OnTextBoxChanged.
			this.inAttachDataContext = true;
			
			// turn off the real new empty entry box (display mode MultiEntryString)
			this.textBox.ShowNewEntryString = false;
			this.textBox.NewEntryString = str.NewEntryText;

			Binding list = new System.Windows.Data.Binding("Value");
			list.Source = str;
			list.Mode = BindingMode.TwoWay;
			
			// Setting the binding makes OnStringListChanged copy the current Value into
			// textBox.Entries, and later StringList assignments write back to Value.
			this.SetBinding(InspectorItemMultiEntryString.StringListProperty, list);

			// store the original list of entries
			this.textBox.orgEntries = str.Value;

			// fill our predef string list
			predefStrings.Clear();
			// A copy is taken; when PredefinedEntries is null the list stays empty and no
			// suggestions are ever offered.
			if (str.PredefinedEntries != null)
				this.predefStrings = new List<string>(str.PredefinedEntries);


			// Caps the text box at DisplayLines lines: DisplayLines 3 builds "X\nX\nX", whose
			// measured height in the control's font becomes MaxHeight. Values below 1 leave
			// MaxHeight unchanged.
			if (str.DisplayLines >= 1)
			{
				string str_format = "X";
				for (int c = 1; c < str.DisplayLines; ++c)
					str_format += "\nX";

				Typeface typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);
				FormattedText text = new FormattedText(str_format,
					System.Globalization.CultureInfo.CurrentCulture,
					FlowDirection.LeftToRight,
					typeface,
					this.FontSize,
					Brushes.Black);
				textBox.MaxHeight = text.Height;
			}

			this.inAttachDataContext = false;
		}


		/// ///////////////////////////////////////////////////////////////
		//
		// DeattachDataContext
		// 
		private void DetachDataContext(object dc)
		{
			ValuePropertyMultiEntryString str = dc as ValuePropertyMultiEntryString;
			if (str == null)
				return;

			// Clearing the entries below must not write them back through the old binding.
			this.inAttachDataContext = true;
            this.textBox.ShowNewEntryString = false;
            this.textBox.NewEntryString = str.NewEntryText;

			this.textBox.Entries = new List<string>();

			this.textBox.orgEntries = new List<string>();

			predefStrings.Clear();

			// Removed last, while inAttachDataContext is still set, so notifications raised here
			// are not written back either.
			BindingOperations.ClearBinding(this, InspectorItemMultiEntryString.StringListProperty);
			this.inAttachDataContext = false;
		}


/////////////////////////////////////////////////////////////////
//
// StringList property DP
// 
public IList<String> StringList
{
    get { return (IList<String>)GetValue( StringListProperty ); }
    set { SetValue( StringListProperty, value ); }
}	// public IList<String> StringList




/////////////////////////////////////////////////////////////////
//
// OnStringListChanged
// 
// Overloaded StaticMethod for handling DP change
// 
private static void OnStringListChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
{
    InspectorItemMultiEntryString str = d as InspectorItemMultiEntryString;
    // Reference comparison: when StringList is set from textBox.Entries in the focus or typing
    // handlers, the same instance is not assigned back to the text box.
    if ( str == null || str.textBox == null || str.textBox.Entries == e.NewValue as IList<String> )
        return;

    // A null or non-IList<String> value reaches the text box as null.
    str.textBox.Entries = e.NewValue as IList<String>;

}	// 




// The StringList property
public static readonly DependencyProperty StringListProperty = DependencyProperty.Register( "StringList",
                                                                                             typeof( IList<String> ),
                                                                                             typeof( InspectorItemMultiEntryString ),
                                                                                             new PropertyMetadata( new PropertyChangedCallback( OnStringListChanged ) ) );

		/// ///////////////////////////////////////////////////////////////
		//
		// AutocompleteString property
		//
		public IList<String> AutoCompleteStrings
		{
			get { return this.autoCompleteStrings; }
		}


		/// ///////////////////////////////////////////////////////////////
		//
		// UpdateAutoCompleteStrings
		//
		private void UpdateAutoCompleteStrings(string snippet)
		{
			// make lower
			snippet = snippet.ToLower();
			
			List<string> newList = new List<string>();
			if (string.IsNullOrEmpty(snippet) == false)
			{
				// dont show a string which is already in the list
				List<string> orgList = new List<string>(this.textBox.Entries);

				// Case-insensitive substring match: with predefined "Red" and "Green" and snippet
				// "RE", both contain "re" and are offered unless already among the entries; an
				// empty snippet leaves the list empty.
				for (int i = 0; i < this.predefStrings.Count; i++)
				{
					string s = this.predefStrings[i];
					s = s.ToLower();
					if (s.Contains(snippet) == true && orgList.Contains(predefStrings[i]) == false)
					{
						newList.Add(this.predefStrings[i]);
					}
				}

			}

			// Assigning a new list and then raising the notification is what makes the change
			// visible to bindings on AutoCompleteStrings.
			this.autoCompleteStrings = newList;
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs("AutoCompleteStrings"));
		}


		/// ///////////////////////////////////////////////////////////////
		//
		// SelectPrevAuto
		//
		private void SelectPrevAuto()
		{
			if (this.PART_items.Items == null || this.PART_items.Items.Count == 0)
				return;

			// With nothing selected SelectedIndex is -1, so the decrement gives -2, which is
			// clamped to 0 and selects the first suggestion.
			System.Int32 cIndex = this.PART_items.SelectedIndex;
			--cIndex;

			if (cIndex < 0)
				cIndex = 0;

			this.PART_items.SelectedIndex = cIndex;
		}


		/// ///////////////////////////////////////////////////////////////
		//
		// SelectNextAuto
		//
		private void SelectNextAuto()
		{
			if (this.PART_items.Items == null || this.PART_items.Items.Count == 0)
				return;

			System.Int32 cIndex = this.PART_items.SelectedIndex;
			++cIndex;

			// Clamps to the last index; from no selection, Down selects index 0.
			if (cIndex >= this.PART_items.Items.Count - 1)
				cIndex = this.PART_items.Items.Count - 1;

			this.PART_items.SelectedIndex = cIndex;

		}





		/// ///////////////////////////////////////////////////////////////
		//
		// ApplyAuto
		//
		private void ApplyAuto()
		{
			// Without a selection nothing happens; otherwise the selected suggestion is handed to
			// the text box for insertion at the caret.
			if (this.PART_items.SelectedIndex < 0)
				return;
			
			string str = this.PART_items.Items[this.PART_items.SelectedIndex] as string;
			this.textBox.SetEntryStringAtCaretPos(str);
		}




		/// ///////////////////////////////////////////////////////////////
		//
		// OnSizeChanged
		//
		// this event handler for SizeChanged will set the control properties correctly
		// This has to be done here because it's not guu safe. (calls to PagePadding / PageSize 
		// should be called within a layout context. => if set from Attach or similar you will
		// run in troubles depending on your numbers. 
		//
		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Need to set the document width due to Textwrapping does not work (RichTextBox bug => 
			// AcceptsReturn is deactivated internally if TextWrapping is enabled. Checked with reflector.
			if (this.textBox == null || this.textBox.Document == null)
				return;

			this.textBox.Document.PageWidth = this.textBox.ActualWidth;
		}



		/// ///////////////////////////////////////////////////////////////
		//
		// TextBox_KeyDown
		//
		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Up, Down and Return are taken over only while the popup is open; marking them
			// handled keeps the text box from acting on them as well.
			if (e.Key == Key.Up)
			{
				if (this.PART_popup.IsOpen == true)
				{
					this.SelectPrevAuto();
					e.Handled = true;
				}
			}

			if (e.Key == Key.Down)
			{
				if (this.PART_popup.IsOpen == true)
				{
					this.SelectNextAuto();
					e.Handled = true;
				}
			}

			if (e.Key == Key.Return)
			{
				if (this.PART_popup.IsOpen == true)
				{
					this.ApplyAuto();
					// Closing the popup raises AutoPopup_Closed, which turns the text box's own
					// Return handling back on.
					this.PART_popup.IsOpen = false;
					e.Handled = true;
				}
			}
		}



		/// ///////////////////////////////////////////////////////////////
		//
		// TextBox_LostFocus
		//
		private void TextBox_LostFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			
			this.PART_popup.IsOpen = false;

			// Clears Changing and writes the entries to StringList, which the two-way binding
			// passes on to the property's Value.
			ValuePropertyMultiEntryString str = this.DataContext as ValuePropertyMultiEntryString;
			if (str != null)
			{
				str.Changing = false;
				this.StringList = this.textBox.Entries;
			}
		}


		/// ///////////////////////////////////////////////////////////////
		//
		// OnTextBoxChanged
		//
		private void OnTextBoxChanged(object sender, PropertyChangedEventArgs e)
		{

			if (e.PropertyName != "Entries")
				return;

			// Only when UpDateOnEveryKey is set and no attach or detach is running; otherwise
			// edits reach the property only in TextBox_LostFocus.
			if (this.DataContext is ValuePropertyMultiEntryString && (this.DataContext as ValuePropertyMultiEntryString).UpDateOnEveryKey == true && this.inAttachDataContext == false)
			{
				// turn on change propagation while we are typing
				(this.DataContext as ValuePropertyMultiEntryString).Changing = true;

				this.StringList = this.textBox.Entries;
			}

		}



		private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
		{
			string snippet = this.textBox.CurrentItem();

			this.UpdateAutoCompleteStrings(snippet);

			// The popup is open exactly when the text at the caret matches at least one
			// suggestion.
			this.PART_popup.IsOpen = (this.autoCompleteStrings.Count > 0);

		}

		private void Listbox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// InClick stays set from mouse down on the list until the suggestion has been applied
			// on mouse up.
			this.textBox.InClick = true;
		}

		private void Listbox_MouseUp(object sender, MouseButtonEventArgs e)
		{
			
			this.ApplyAuto();
			this.textBox.InClick = false;
		}

		private void AutoPopup_Opened(object sender, EventArgs e)
		{
			// While the popup is open the text box leaves Return alone, so TextBox_KeyDown can use
			// it to apply a suggestion.
			this.textBox.DisableReturnHandling = true;
		}

		private void AutoPopup_Closed(object sender, EventArgs e)
		{
			this.textBox.DisableReturnHandling = false;
		}
	}
}
