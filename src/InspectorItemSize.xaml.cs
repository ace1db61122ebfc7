namespace Braveren.AppFramework.WPF
{
    using Braveren.AppFramework;
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;

    /// <summary>
    /// Interaction logic for InspectorItemSize.xaml
    /// </summary>
    public partial class InspectorItemSize : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the InspectorItemSize class.
        /// </summary>
        public InspectorItemSize()
        {
            // ApplyCommand is created before anything else because the width, height and selected
            // index change handlers call ApplyCommand.OnCanExecuteChanged and would find it null
            // otherwise.
            this.ApplyCommand = new ModelCommand(this.ExecuteApplyCommand, this.CanExecuteApplyCommand);
            // Size binds two-way to Value on the DataContext, so an applied size is written back
            // to the property. Presets only read from it.
            this.SetBinding(SizeProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
            this.SetBinding(PresetsProperty, new Binding("Presets") { Mode = BindingMode.OneWay });

            this.InitializeComponent();
        }

        /// <summary>
        /// The command that applies SizeWidth and SizeHeight to Size.
        /// </summary>
        public ModelCommand ApplyCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes sorting and adds a tooltip to the pop up.
        /// </summary>
        private void InspectorItemSize_Loaded(object sender, RoutedEventArgs e)
        {
            // Sorting goes through the default view of the combo box items, so the shown order
            // follows SizeComparer: presets by width, custom last.
            ListCollectionView lcv = CollectionViewSource.GetDefaultView(PART_comboBox.ItemsSource) as ListCollectionView;
            if (lcv != null)
            {
                lcv.CustomSort = new SizeComparer();
                lcv.Refresh();
            }

            // Any exception thrown here, such as a null or non-preset SelectedValue reaching the
            // Name lookup, is swallowed so loading is never interrupted.
            try
            {
                DependencyObject parent = this;
                // This walks every visual ancestor. The tooltip is attached only when one of them
                // is named "settingsView".
                while ((parent = VisualTreeHelper.GetParent(parent)) != null)
                {
                    FrameworkElement fe = parent as FrameworkElement;
                    if (fe != null && fe.Name == "settingsView")
                    {
                        CustomToolTipService.SetContent(PART_comboBox, (PART_comboBox.SelectedValue as ValuePropertyPreset<Size>).Name);
                        CustomToolTipExtension.AttachToolTip(PART_comboBox);
                    }
                }
            }
            catch (Exception) { } 
        }
      
        /// <summary>
        /// Updates Size by using SizeHeight and SizeWidth when apply button is pressed, and notifies the valuepropertysize of the change in size.
        /// </summary>
        private void ExecuteApplyCommand(object parameter)
        {
            // Setting Size pushes the value through the two-way binding. UpdateTarget then
            // re-reads Value, so if the source adjusts the size, Size shows what the source holds,
            // and OnSizeChanged splits it into the two text fields.
            this.Size = new Size(this.SizeWidth, this.SizeHeight);
            BindingExpression exp = BindingOperations.GetBindingExpression(this, SizeProperty);

            if (exp != null)
            {
                exp.UpdateTarget();
            }
        }

        /// <summary>
        /// Asks if the apply button can be pressed by comparing if SizeWidth and SizeHeight are different from Size.
        /// </summary>
        /// <returns>A bool on whether the command of this button can be executed.</returns>
        private bool CanExecuteApplyCommand(object parameter)
        {
            bool result = false;
            try
            {
                // The Size constructor throws ArgumentException on a negative width or height, so
                // a negative entry leaves Apply disabled.
                result = !this.Size.Equals(new Size(this.SizeWidth, this.SizeHeight));
            }
            catch (ArgumentException)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The width value of a size.
        /// </summary>
        public double SizeWidth
        {
            get { return (double)GetValue(SizeWidthProperty); }
            set {
            	SetValue(SizeWidthProperty, value); }
        }

        /// <summary>
        /// The DependencyProperty object that represents the SizeWidth property.
        /// </summary>
        public static readonly DependencyProperty SizeWidthProperty =
            DependencyProperty.Register("SizeWidth", typeof(double), typeof(InspectorItemSize),new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnSizeWidthChanged)));

        /// <summary>
        /// DependencyProperty handler for when the value of SizeWidthProperty changes which then calls the OnSizeWidthChanged function of the object.
        /// </summary>
        private static void OnSizeWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InspectorItemSize)d).OnSizeWidthChanged(e);
        }

        /// <summary>
        /// Called when the value of <see cref="SizeWidthProperty"/> changes.
        /// Notifies the ApplyCommand so that it updates its 
        /// CanExecute to see if it can be enabled.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSizeWidthChanged(DependencyPropertyChangedEventArgs e)
        {
            this.ApplyCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// The height value of a size.
        /// </summary>
        public double SizeHeight
        {
            get { return (double)GetValue(SizeHeightProperty); }
            set { SetValue(SizeHeightProperty, value); 
			}
        }

        /// <summary>
        /// The DependencyProperty object that represents the SizeHeight property.
        /// </summary>
        public static readonly DependencyProperty SizeHeightProperty =
            DependencyProperty.Register("SizeHeight", typeof(double), typeof(InspectorItemSize), new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnSizeHeightChanged)));

        /// <summary>
        /// DependencyProperty handler for when the value of SizeHeightProperty changes which then calls the OnSizeHeightChanged function of the object.
        /// </summary>
        private static void OnSizeHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InspectorItemSize)d).OnSizeHeightChanged(e);
        }

        /// <summary>
        /// Called when the value of <see cref="SizeHeightProperty"/> changes.
        /// Notifies the ApplyCommand so that it updates its 
        /// CanExecute to see if it can be enabled.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSizeHeightChanged(DependencyPropertyChangedEventArgs e)
        {
            this.ApplyCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// The combination of width and height in size structure form.
        /// </summary>
        public Size Size
        {
            get { return (Size)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value);
			}
        }

        /// <summary>
        /// The DependencyProperty object that represents the Size property.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(Size), typeof(InspectorItemSize), new FrameworkPropertyMetadata(new Size(0.0,0.0), new PropertyChangedCallback(OnSizeChanged)));

        /// <summary>
        /// DependencyProperty handler for when the value of SizeProperty changes which then calls the OnSizeChanged function of the object.
        /// </summary>
        private static void OnSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InspectorItemSize)d).OnSizeChanged(e);
        }

        /// <summary>
        /// Called when the value of <see cref="SizeProperty"/> changes.
        /// Splits the size into its height and width properties
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSizeChanged(DependencyPropertyChangedEventArgs e)
        {
            Size oldValue = (Size)e.OldValue;
            Size newValue = (Size)e.NewValue;
            // Both fields are overwritten from Size, so after a change from outside they match
            // again and Apply becomes disabled.
            if (oldValue != newValue)
            {
                this.SizeWidth = this.Size.Width;
                this.SizeHeight = this.Size.Height;
            }
        }

        /// <summary>
        /// An observable collection of various size settings users can input.
        /// </summary>
        public ObservableCollection<ValuePropertyPreset<Size>> Presets
        {
            get { return (ObservableCollection<ValuePropertyPreset<Size>>)GetValue(PresetsProperty); }
            set { SetValue(PresetsProperty, value);
			}
        }

        /// <summary>
        /// The DependencyProperty object that represents the Presets property.
        /// </summary>
        public static readonly DependencyProperty PresetsProperty =
            DependencyProperty.Register("Presets", typeof(ObservableCollection<ValuePropertyPreset<Size>>), typeof(InspectorItemSize), new FrameworkPropertyMetadata(new ObservableCollection<ValuePropertyPreset<Size>>(), new PropertyChangedCallback(OnPresetsChanged)));

        /// <summary>
        /// DependencyProperty handler for when the value of PresetsProperty changes which then calls the OnPresetsChanged function of the object.
        /// </summary>
        private static void OnPresetsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InspectorItemSize)d).OnPresetsChanged(e);
        }

        /// <summary>
        /// Called when the value of <see cref="PresetsProperty"/> changes.
        /// Selects the index of the preset that reflects the size.
        /// If that is not present then select the index of the custom preset.
        /// If that is not present then the selected index is set to -1.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPresetsChanged(DependencyPropertyChangedEventArgs e)
        {
            ObservableCollection<ValuePropertyPreset<Size>> newPresets = (ObservableCollection<ValuePropertyPreset<Size>>)e.NewValue;
            // An exact value match wins first. If there is none, the custom preset is chosen. If
            // neither exists, the index is -1. For example, presets [640x480, Custom] with Size
            // 800x600 select index 1.
            ValuePropertyPreset<Size> prop = newPresets.FirstOrDefault(p => (p.Value == this.Size));

            if (prop == null)
            {
                prop = newPresets.FirstOrDefault(p => (p.IsCustom));
            }

            if (prop != null)
            {
                // Setting the index runs OnSelectedIndexChanged, which may overwrite Size with the
                // preset value.
                this.SelectedIndex = ((ListCollectionView)CollectionViewSource.GetDefaultView(newPresets)).IndexOf(prop);
            }
            else
            {
                this.SelectedIndex = -1;
            }
        }
           
        /// <summary>
        /// The index of the combobox item.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set
            { 
                SetValue(SelectedIndexProperty, value);
			}
        }

        /// <summary>
        /// The DependencyProperty object that represents the SelectedIndex property.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(InspectorItemSize), new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnSelectedIndexChanged)));

        /// <summary>
        /// DependencyProperty handler for when the value of SelectedIndexProperty changes which then calls the OnSelectedIndexChanged function of the object.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InspectorItemSize)d).OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Called when the value of <see cref="SelectedIndexProperty"/> changes.
        /// Sets the size value based off the index of the combo box selection. If the custom preset is selected, but the another preset 
        /// matches the current size, then we want to display the preset as selected as opposed to the custom index. 
        /// Pressing the apply button also disables if custom is selected.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSelectedIndexChanged(DependencyPropertyChangedEventArgs e)
        {
            int i = (int)e.NewValue;
            // A negative index or an empty list means no selection, so Size and Apply are left as
            // they are.
            if (i < 0 || PART_comboBox.Items.Count == 0)
            {
                return;
            }
            // The index is taken from the combo box items, which are in the sorted view order.
            ValuePropertyPreset<Size> selectedPreset = (ValuePropertyPreset<Size>)PART_comboBox.Items[i];
            ValuePropertyPreset<Size> presetMatchingValue = Presets.FirstOrDefault(p => p.Value == this.Size);
            bool canBeChanged = false;

            // Choosing a normal preset always copies its value into Size. Choosing the custom
            // preset changes Size only when the custom entry is overridden and some preset already
            // matches the current size.
            if ((!selectedPreset.IsCustom) || (selectedPreset.IsOverriden && presetMatchingValue != null))
            {
                canBeChanged = true;
            }

            if (canBeChanged)
            {
                this.Size = selectedPreset.Value;
            }
            // CanExecute is refreshed even when Size is unchanged, because the selection alone can
            // change what Apply compares against.
            this.ApplyCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Checks that only numeric input is added to the size.
        /// </summary>
        private void OnTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only decimal digit characters get through, so '.', '-' and spaces cannot be typed,
            // and widths and heights entered by keyboard are whole numbers. Empty text counts as
            // all digits.
            e.Handled = !this.AreAllCharsDigits(e.Text);
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Compares a string to see if it contains all digits.
        /// </summary>
        private bool AreAllCharsDigits(string str)
        {
            bool result = true;
            foreach(char c in str)
            {
                if(!Char.IsDigit(c))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the entered width and height when a text box loses focus.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Apply runs directly without consulting CanExecute, so leaving either field writes
            // the current width and height into Size.
            this.ApplyCommand.Execute(null);
        }
    }

    /// <summary>
    /// A comparer for size valuepropertypreset values.
    /// </summary>
    public class SizeComparer : IComparer
    {
        /// <summary>
        /// Compares two size values and returns a comparer int that works for sorting.
        /// </summary>
        public int Compare(object x, object y)
        {
            // Both arguments must be ValuePropertyPreset<Size>; anything else throws
            // InvalidCastException.
            ValuePropertyPreset<Size> sizeX = (ValuePropertyPreset<Size>)x;
            ValuePropertyPreset<Size> sizeY = (ValuePropertyPreset<Size>)y;

            // A custom preset always sorts after the others.
            if (sizeX.IsCustom)
            {
                return 1;
            }

            if (sizeY.IsCustom)
            {
                return -1;
            }

            // The width difference is truncated to int. For example, 1280 against 1920 gives -640,
            // and widths less than 1 apart compare as equal. Heights are ignored.
            return (int)(sizeX.Value.Width - sizeY.Value.Width);
        }
    }
}
