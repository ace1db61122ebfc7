using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.ComponentModel;


namespace Braveren.AppFramework.WPF
{
	/// <summary>
	/// The document holds one plain Run of entries joined by the separator and a space, optionally
	/// followed by an italic Run for the new-entry placeholder. Italic text is never read as an
	/// entry.
	/// </summary>
	public class MultiEntryRichEdit : RichTextBox, INotifyPropertyChanged
	{
		List<String> entries = new List<string>();
		/// <summary>
		/// Snapshot that Escape restores.
		/// </summary>
		public IList<String> orgEntries = new List<string>();

		#region PropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string PropName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(PropName));
			}
		}
		#endregion

		/// <summary>
		/// Set while this control rewrites Document itself, so OnTextChanged ignores those
		/// rebuilds.
		/// </summary>
		private bool internalchange = false;
		internal bool DisableReturnHandling = false;
		internal bool InClick = false;

		char seperator = ';';

		string newEntryString = "";
		Run newEntryRun;
		bool showNewEntryString = false;

		#region Events
		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)	// Hack to prevent the Drag & Drop from an unfocused Inspector from capturing click when PreviewMouseDown opens the Popup that holds the focused Inspector
		{
			// Stays set until mouse up; while set, focus loss is cancelled.
			InClick = true;
			base.OnPreviewMouseDown(e);
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			bool focused = IsFocused;
			base.OnMouseDown(e);
			// Focus is read before the base call, which may give focus; only a click on an
			// unfocused box shows the placeholder.
			if (!focused) SetShowNewEntryString(true, null);
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);
			InClick = false;
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			ShowNewEntryString = true;
		}

		protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			// Handling the preview keeps focus here and also skips parsing the text.
			if (InClick)                                        // Eliminate unwanted DND before Object Panel is focused CPS-7572
			{
				e.Handled = true;
				return;
			}

			// Parse before hiding the placeholder, because hiding rebuilds the text from entries.
			TextToEntries();
			SetShowNewEntryString(false, null);
			base.OnPreviewLostKeyboardFocus(e);
		}

		protected override void OnSelectionChanged(RoutedEventArgs e)
		{
			base.OnSelectionChanged(e);
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			DebugOutputContent();
			base.OnTextChanged(e);
			if (internalchange)
			{
				e.Handled = true;
				return;
			}

			/* We have a weird situation because of the forced change for the right key of moving from italics to non-italics, which triggers OnTextChanged, which would cause spurious processing based on the null values actually changing.
			 * Any actual parameter changes caused by this method would then trigger OnPropertyChanged, which would then blast our custom UI away into a new document, ... and that would yank away the user's editing caret (all this happens underneath the UI just for the second too, when the caret is moved), which handles the strange issue reported in CPS-7522
			 * So what's the right behavior? I think it is to allow the actual 'observed' changes to propagate through, sort of, and ignore the phantom ones, by consolidation.
			 * So what could have caused the actual OnTextChanged events? Deleting a character in the last entry. That caused issues CPS-7559 and CPS-7558 (not sure these are both the same issue on review; might have to split off backspacing next to the italics as causing a structure change the user could view) - need to address by better interpretation of character movement around italics boundaries.
			 * Note that without sending events if and only if there is an actual difference in list of strings would cause the second to go away, but would not remove the spurious insertion of '?' (CPS-7559) nor perturbation of the last range boundaries below.
			 *
			 * Another possible notification is a change in newEntryString, but that always happens when the control is locked, so there's no edit in progress.
			 *
			 * TextToEntries will send a notification always.
			 */
			TextToEntries();

			// ConsolidateText replaces the document and raises this event again; the flag makes
			// that nested call return early.
			internalchange = true;
			ConsolidateText();
			String newVal = ConsolidatedString();

			// Keep pressing the DEL key - do it to the point where we are still in the NEW element, and see the jump this causes -> hence show the blue region always when empty
			if (!showNewEntryString && string.IsNullOrWhiteSpace(newVal))
			{
				ShowNewEntryString = true;
			}
			internalchange = false; // In case we need to call a method that tests it from a property setter or something
		}


		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			if (e.Key == Key.Back || e.Key == Key.Delete)
			{
				if (IsInNewEntry())
				{
					// Backspace or Delete in the placeholder removes it and puts the caret at the
					// end instead of editing it.
					SetShowNewEntryString(false, Document.ContentEnd);
					e.Handled = true;
				}
				else
				{
					base.OnPreviewKeyDown(e);
				}
			}
			else if (e.Key == Key.Escape)
			{
				// A copy, so later edits leave the snapshot unchanged.
				entries = new List<string>(orgEntries);
				OnPropertyChanged("Entries");
				SetShowNewEntryString(true, null);
				e.Handled = true;
			}
			else if (e.Key == Key.Return && !DisableReturnHandling)
			{
				TraversalRequest tReq = new TraversalRequest(FocusNavigationDirection.Next);
				MoveFocus(tReq);
				// If no next element took focus, focus is cleared so the focus-loss parse still
				// runs.
				if (IsKeyboardFocused) Keyboard.Focus(null);
				e.Handled = true;
			}
			else
			{
				base.OnPreviewKeyDown(e);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && IsInNewEntry())			// Split the contributions within Document, as we need the events to work
			{
				// An unhandled key in the placeholder drops it and moves the caret to the end
				// after a separator, so typed text lands in the plain run. The empty entry is
				// removed at the next parse.
				entries.Add("");
				SetShowNewEntryString(false, Document.ContentEnd);
			}
		}
		#endregion // Events

		#region Support
		public IList<String> Entries
		{
			get
			{
				return entries;
			}
			set
			{
				// Compares references only; null clears the list, any other list is copied.
				if (value != entries)
				{
					if (value == null)
					{
						entries.Clear();
					}
					else
					{
						entries = new List<string>(value);
					}
					OnPropertyChanged("Entries");
					EntriesToText(false);
				}
			}
		}
		/// <summary>
		/// Each item of l1 needs only some match in l2, ignoring case and order, so ["a","a"] and
		/// ["A","b"] compare equal.
		/// </summary>
		bool Equals(IList<String> l1, IList<String> l2)
		{
			if (l1 == null && l2 == null) return true;
			if (l1 == null && l2 != null || l1 != null && l2 == null) return false;
			if (l1.Count != l2.Count) return false;

			for (int i = 0; i < l1.Count; i++)
			{
				bool found = false;
				for (int j = 0; j < l2.Count && !found; j++) found = l1[i].ToLower() == l2[j].ToLower();
				if (!found) return false;
			}
			return true;
		}

		public char Seperator
		{
			get
			{
				return seperator;
			}
			set
			{
				if (seperator != value)
				{
					seperator = value;
					EntriesToText(false);
				}
			}
		}
		/// <summary>
		/// Reads outward from the caret to the nearest separators and trims. Example: in "a; bc; d"
		/// with the caret between b and c, returns "bc".
		/// </summary>
		public String CurrentItem()
		{
			TextPointer tp = CaretPosition;
			Run r = tp.Parent as Run;

			// If something has gone wrong, or if we're in the NEW string (which should do not count as a valid entry)
			if (r == null || r.FontStyle == FontStyles.Italic) return "";
			int offset = CharOffsetOfCaret();
			string str = ConsolidatedString();
			string item = "";

			for (int i = offset - 1; i >= 0; i--)
			{
				char c = str[i];
				if (c == seperator) break;
				item = str[i] + item;
			}
			for (int i = offset; i < str.Length; i++)
			{
				char c = str[i];
				if (c == seperator) break;
				item = item + str[i];
			}
			item = item.Trim();
			return item;
		}
		// Call only when AT an Entry; check CurrentItem, and call this only when that is true
		public int CurrentItemIndex()
		{
			TextPointer tp = CaretPosition;
			Run r = tp.Parent as Run;

			// If something has gone wrong, or if we're in the NEW string (which should do not count as a valid entry)
			if (r == null || r.FontStyle == FontStyles.Italic) return -1;
			string str = ConsolidatedString();
			int number = 0;

			int offset = CharOffsetOfCaret() - 1;

			String tmp = CurrentItem();					// We can start with the current non-empty item, rather than trying to build one in the loop
			for (int i = offset; i >= 0; i--)
			{
				char c = str[i];
				if (c == seperator)
				{
					tmp = tmp.Trim();
					if (tmp != "") number++;
					tmp = "";
				}
				else
				{
					tmp = str[i] + tmp;
				}
			}
			if (tmp.Trim() != "") number++;		// The first entry has no separator before it
			if (CurrentItem() != "") number--;	// and the current entry is not one before the caret
			return number;
		}

		public string NewEntryString
		{
			get
			{
				return newEntryString;
			}
			set
			{
				// Always rebuilds, even for an unchanged value; null becomes "".
				if (value == null)
				{
					newEntryString = "";
				}
				else
				{
					newEntryString = value;
				}
				EntriesToText(false);
			}
		}

		public bool ShowNewEntryString
		{
			get
			{
				return showNewEntryString;
			}
			set
			{
				if (showNewEntryString != value)
				{
					SetShowNewEntryString(value, null);
				}
			}
		}

		void SetShowNewEntryString(bool value, TextPointer newCaretPos)
		{
			showNewEntryString = value;
			// A trailing separator is written only when the placeholder is hidden with the caret
			// moved to the end.
			EntriesToText(Document.ContentEnd == newCaretPos && !showNewEntryString);
			if (showNewEntryString && newEntryRun != null)
			{
				// When the placeholder is shown, its start always wins over newCaretPos.
				CaretPosition = newEntryRun.ContentStart;
			}
			else if (newCaretPos != null)
			{
				CaretPosition = newCaretPos;
			}
		}
		bool IsInNewEntry()
		{
			TextPointer tp = CaretPosition;
			TextElement r = tp.Parent as TextElement;
			if (r == null) return false;
			// Italic is the only marker of the placeholder.
			return r.FontStyle == FontStyles.Italic;
		}
		void TextToEntries()
		{
			String str = ConsolidatedString();
			// Example: "a; ; b " gives ["a","b"]. Duplicates are kept, and Entries is raised even
			// when nothing changed.
			List<String> split = new List<string>(str.Split(new char[] { seperator }));
			for (int i = split.Count - 1; i >= 0; i--)
			{
				// Redundant strings are not removed here, as that doesn't work well when you type them in the middle
				split[i] = split[i].Trim();
				if (split[i] == "")
				{
					split.RemoveAt(i);
				}
			}
			entries = split;
			OnPropertyChanged("Entries");
		}

		/// <summary>
		/// Example: ["a","b"] gives "a; b", or "a; b; " when a trailing separator is asked for or
		/// this instance shows its placeholder. Null or empty gives an empty paragraph.
		/// </summary>
		public Paragraph EntriesToParagraph(IList<String> strings, bool SeperatorAtLastEntry)
		{
			Paragraph newParagraph = new Paragraph();
			if (strings != null && strings.Count > 0)
			{
				string str = "";
				for (int i = 0; i < strings.Count - 1; i++)
				{
					str = str + strings[i] + seperator + " ";
				}
				if (showNewEntryString || SeperatorAtLastEntry)
				{
					str = str + strings[strings.Count - 1] + seperator + " ";
				}
				else
				{
					str = str + strings[strings.Count - 1];
				}
				Run entry = new Run(str);
				newParagraph.Inlines.Add(entry);
			}
			return newParagraph;
		}

		void EntriesToText(bool SeperatorAtLastEntry)
		{
			Paragraph newParagraph = EntriesToParagraph(entries, SeperatorAtLastEntry);
			if (showNewEntryString)
			{
				newEntryRun = new Run(newEntryString);
				newEntryRun.FontStyle = FontStyles.Italic;
				newParagraph.Inlines.Add(newEntryRun);
			}
			internalchange = true;
			Document.Blocks.Clear();
			Document.Blocks.Add(newParagraph);
			internalchange = false;		// In case we need to call a method that tests it from a property setter or something
		}
		int CharOffsetOfCaret()
		{
			int ret = 0;
			TextPointer tp = CaretPosition;
			Run r = tp.Parent as Run;
			while (r != null && tp != null)
			{
				// Adds the text before the caret in its Run, then each whole preceding Run, and
				// stops at the first Inline that is not a Run.
				ret += tp.GetTextRunLength(LogicalDirection.Backward);
				r = r.PreviousInline as Run;
				if (r != null) tp = r.ContentEnd;
			}
			return ret;
		}

		string ConsolidatedString()
		{
			string str = "";

			foreach (Block block in Document.Blocks)
			{
				Paragraph par = block as Paragraph;
				if (par != null)
				{
					foreach (Inline inline in par.Inlines)
					{
						Run run = inline as Run;
						if (run != null && inline.FontStyle != FontStyles.Italic) str = str + run.Text;
					}
				}
			}
			return str;
		}

		void ConsolidateText()							// Just consolidates through RTF document manipulation, not object manipulation (that is done by TextToEntries, restored by EntriesToText)
		{												// Still a new document for each keystroke, but that can't be avoided
			Paragraph par = new Paragraph();
			String str = ConsolidatedString();
			// Taken before the rebuild and applied to the single new plain Run, so the caret stays
			// on the same character.
			int offset = CharOffsetOfCaret();
			Run entry = new Run(str);
			par.Inlines.Add(entry);
			if (showNewEntryString)
			{
				newEntryRun = new Run(newEntryString);
				newEntryRun.FontStyle = FontStyles.Italic;
				par.Inlines.Add(newEntryRun);
			}
			internalchange = true;
			Document.Blocks.Clear();
			Document.Blocks.Add(par);
			internalchange = false;
			// The plain Run is always the first inline, even when its text is empty.
			TextPointer newCaretPos = ((Document.Blocks.FirstBlock as Paragraph).Inlines.FirstInline).ContentStart;
			newCaretPos = newCaretPos.GetPositionAtOffset(offset, LogicalDirection.Forward);
			CaretPosition = newCaretPos;
		}

		internal void SetEntryStringAtCaretPos(String newEntry)							// Got valid input from the popup, which we want to update
		{
			int offset = -1;
			int index = CurrentItemIndex();
			List<string> newEntries = new List<string>(entries);
			if (index == -1 || index >= entries.Count)						// Index of the entries, unless it's the final newEntryString character
			{
				newEntries.Add(newEntry);
			}
			else
			{
				newEntries[index] = newEntry;								// Actually, update an existing element
				// Only when the last entry is replaced is the caret offset kept across the rebuild
				// done by the Entries setter.
				if (index == entries.Count - 1) offset = CharOffsetOfCaret();
			}
			Entries = newEntries;											// takes care of update notification
			if (offset != -1)
			{
				TextPointer newCaretPos = ((Document.Blocks.FirstBlock as Paragraph).Inlines.FirstInline.ContentStart);
				newCaretPos = newCaretPos.GetPositionAtOffset(offset, LogicalDirection.Forward);
				// A shorter new entry leaves the old offset past the end of the document.
				CaretPosition = newCaretPos ?? Document.ContentEnd;
			}
			// Does nothing when the placeholder already shows, so the restored caret stays put.
			ShowNewEntryString = true;
		}

		void DebugOutputContent()
		{
			string x = "";
			foreach (Block block in Document.Blocks)
			{
				Paragraph par = block as Paragraph;
				if (par != null)
				{
					foreach (Inline inline in par.Inlines)
					{
						Run run = inline as Run;
						if (run != null)
						{
							// Plain runs are printed in parentheses and the placeholder in
							// brackets, e.g. "(a; b; )[new]".
							if (inline.FontStyle == FontStyles.Italic) x += "["; else x += "(";
							x += run.Text;
							if (inline.FontStyle == FontStyles.Italic) x += "]"; else x += ")";
						}
					}
				}
			}
			Console.WriteLine(x);
		}

		#endregion // Support
	}
}
