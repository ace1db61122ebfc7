/*
 * Shows a compact summary of a list of strings and opens a popup editor when the summary is
 * clicked. A data context change removes the old binding and clears the summary. It then binds
 * StringList two-way to the Value of a ValuePropertyMultiEntryString. Each StringList change
 * rebuilds the summary with the inner editor's EntriesToParagraph. When keyboard focus leaves the
 * popup, the popup closes and the summary is redrawn from Value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;

namespace Braveren.AppFramework.WPF
{
	/// <summary>
	/// Interaction logic for InspectorItemMultiEntryStringInPopup.xaml
	/// </summary>
	public partial class InspectorItemMultiEntryStringInPopup : UserControl, System.ComponentModel.INotifyPropertyChanged
	{
		public static readonly DependencyProperty StringListProperty = DependencyProperty.Register("StringList", typeof(IList<String>), typeof(InspectorItemMultiEntryStringInPopup),
			new PropertyMetadata(new PropertyChangedCallback(OnStringListChanged)));

		public InspectorItemMultiEntryStringInPopup()
		{
			InitializeComponent();
		}

		#region PropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion // PropertyChanged

		/// <summary>
		/// Detaching first clears the summary and the old binding before the new context is bound.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			DetachDataContext(e.OldValue);
			AttachDataContext(e.NewValue);
		}

		private void AttachDataContext(object dc)
		{
			ValuePropertyMultiEntryString vpmes = dc as ValuePropertyMultiEntryString;
			textBox.textBox.DataContext = this.DataContext; // Assuming textBox is the edit INTO the DependencyProperty StringList, we want this textBox to have the same DataContext as this control, so as to provide to binding paths e.g. Label in the xaml
			if (vpmes != null)
			{
				// With a DisplayLines value of 1 or more, the summary is one line high, measured
				// from a single character in this control's font.
				if (vpmes.DisplayLines >= 1)
				{
					// The simple version, for now, just shows the height of the first line
					String pseudoString = "X";
					Typeface face = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
					FormattedText f = new FormattedText(pseudoString, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, face, FontSize, Brushes.Black);
					textBox_nf.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
					textBox_nf.Height = f.Height;
				}
				Binding bind = new Binding();
				bind.Source = vpmes;
				bind.Path = new PropertyPath("Value");
				bind.Mode = BindingMode.TwoWay;
				// Once applied, the binding can change StringList, and OnStringListChanged then
				// fills the summary.
				this.SetBinding(StringListProperty, bind);
			}
		}

		/// <summary>
		/// Clearing the binding returns StringList to its default, so the change callback rebuilds
		/// an empty summary.
		/// </summary>
		private void DetachDataContext(object dc)
		{
			textBox_nf.Document.Blocks.Clear();
			BindingOperations.ClearBinding(this, StringListProperty);
		}

		public IList<String> StringList
		{
			get { return (IList<String>)GetValue(StringListProperty); }
			set { SetValue(StringListProperty, value); }
		}

		private static void OnStringListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			InspectorItemMultiEntryStringInPopup vpmesdc = d as InspectorItemMultiEntryStringInPopup;
			// Guards against the named XAML parts not being assigned yet.
			if (vpmesdc != null && vpmesdc.textBox != null && vpmesdc.textBox_nf != null)
			{
				vpmesdc.textBox_nf.Document.Blocks.Clear();
				vpmesdc.textBox_nf.Document.Blocks.Add(vpmesdc.textBox.textBox.EntriesToParagraph((IList<String>)e.NewValue, false));
			}
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Without this, the FlowDocument would not wrap text at the control's actual width.
			if (textBox_nf != null && textBox_nf.Document != null) textBox_nf.Document.PageWidth = textBox_nf.ActualWidth;
		}

		private void TextBox_nf_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The click is marked handled so that the editor inside the popup gets the focus.
			Part_Popup.IsOpen = true;
			Keyboard.Focus(textBox.textBox);
			e.Handled = true;
		}

		private void Part_Popup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The summary is rebuilt straight from Value, not from StringList.
			if (!Part_Popup.IsKeyboardFocusWithin)
			{
				Part_Popup.IsOpen = false;
				textBox_nf.Document.Blocks.Clear();
				ValuePropertyMultiEntryString vpmes = this.DataContext as ValuePropertyMultiEntryString;
				if (vpmes != null) textBox_nf.Document.Blocks.Add(textBox.textBox.EntriesToParagraph(vpmes.Value, false));
			}
		}
	}
}
