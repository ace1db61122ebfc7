/*
 * Edits a framerate through a text box and a preset combo box, keeping both in step with the
 * DataContext. Framerate is two-way bound to the context's Value, and Presets is one-way bound to
 * its Presets. Picking a preset writes its value to Framerate, while typed text reaches the source
 * only when ApplyCommand runs. ApplyCommand is enabled only while the text parses to a number
 * different from Framerate, so changes to the text, the selection or Framerate all re-query it.
 * The Loaded handler sorts the presets' default view, and preset indices refer to that sorted
 * order.
 */
namespace Braveren.AppFramework.WPF
{
  using System;
  using System.Collections.ObjectModel;
  using System.Globalization;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;

  /// <summary>
  /// Interaction logic for InspectorItemFramerate.xaml
  /// </summary>
  public partial class InspectorItemFramerate : UserControl
  {
    #region public properties

    public ModelCommand ApplyCommand { get; set; }

    #endregion

    public InspectorItemFramerate()
    {
      // The bindings below use paths relative to the DataContext, so they resolve only once a
      // context exposing Value and Presets is set.
      ApplyCommand = new ModelCommand(ExecuteApplyCommand, CanExecuteApplyCommand);
      SetBinding(InspectorItemFramerate.FramerateProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
      this.SetBinding(InspectorItemFramerate.PresetsProperty, new Binding("Presets") { Mode = BindingMode.OneWay });            
      InitializeComponent();
    }

    #region methods

    private void ExecuteApplyCommand(object parameter)
    {
      // Pushes the typed text into its binding source first, then refreshes Framerate from the
      // model, so Framerate reflects whatever value the model accepted.
      BindingExpression bindingExpression = BindingOperations.GetBindingExpression(PART_FramerateTextBox, TextBox.TextProperty);
      if (bindingExpression != null)
      {
        bindingExpression.UpdateSource();
      }

      bindingExpression = BindingOperations.GetBindingExpression(this, InspectorItemFramerate.FramerateProperty);
      if (bindingExpression != null)      
      {
        bindingExpression.UpdateTarget();
      }
    }

    private bool CanExecuteApplyCommand(object parameter)
    {
      // Parsing uses InvariantCulture with NumberStyles.Any. For example, with Framerate 30 the
      // text "29.97" enables the command, while "30" or "abc" disables it.
      double value;
      return (double.TryParse(PART_FramerateTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out value) &&
        Framerate != value);
    }
    #endregion

    #region dependency property

    /// <summary>
    /// The default collection lives in the metadata, so every control without a bound Presets
    /// shares that one instance. The change callback runs only when the value actually changes.
    /// </summary>
    public static readonly DependencyProperty PresetsProperty = DependencyProperty.Register("Presets", typeof(ObservableCollection<ValuePropertyPreset<double>>), typeof(InspectorItemFramerate), new FrameworkPropertyMetadata(new ObservableCollection<ValuePropertyPreset<double>>(), new PropertyChangedCallback(OnPresetsChanged)));
    /// <summary>
    /// Gets or sets the framerate presets.
    /// </summary>
    public ObservableCollection<ValuePropertyPreset<double>> Presets
    {
      get { return (ObservableCollection<ValuePropertyPreset<double>>)GetValue(PresetsProperty); }
      set { SetValue(PresetsProperty, value); }
    }

    private static void OnPresetsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((InspectorItemFramerate)d).OnPresetsChanged(e);
    }

    protected virtual void OnPresetsChanged(DependencyPropertyChangedEventArgs e)
    {
      ObservableCollection<ValuePropertyPreset<double>> items = (ObservableCollection<ValuePropertyPreset<double>>)e.NewValue;
      // Matching uses exact double equality. If no preset equals Framerate, the first custom
      // preset is chosen, and -1 is used when there is neither.
      ValuePropertyPreset<double> pf = items.FirstOrDefault(p => p.Value == Framerate);
      if (null == pf)
      {
        pf = items.FirstOrDefault(p => p.IsCustom);
      }

      if (null != pf)
      {
        // The index comes from the collection's default view, the same view the Loaded handler
        // sorts, so it matches the combo box's display order.
        SelectedIndex = ((ListCollectionView)CollectionViewSource.GetDefaultView(items)).IndexOf(pf);
      }
      else
      {
        SelectedIndex = -1;
      }
    }

    public static readonly DependencyProperty SelectedIndexProperty =
               DependencyProperty.Register("SelectedIndex", typeof(int), typeof(InspectorItemFramerate), new FrameworkPropertyMetadata(-1, OnSelectedIndexChanged));

    /// <summary>Gets or sets the selected preset index.</summary>
    public int SelectedIndex
    {
      get { return (int)GetValue(SelectedIndexProperty); }
      set { SetValue(SelectedIndexProperty, value); }
    }

    private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((InspectorItemFramerate)d).OnSelectedIndexChanged(e);
    }

    /// <summary>
    /// Reacts to a new selection by deciding whether the chosen preset's value should replace
    /// Framerate.
    /// </summary>
    protected virtual void OnSelectedIndexChanged(DependencyPropertyChangedEventArgs e)
    {
      int index = (int)e.NewValue;
      // no selection or no items
      if (index < 0 || PART_comboBox.Items.Count == 0)
      {
        return;
      }

      // Items are read from the combo box, so the index is taken in the sorted view order, not in
      // the raw Presets order.
      ValuePropertyPreset<double> sel = (ValuePropertyPreset<double>)PART_comboBox.Items[index];


      // preset matching the current framerate
      ValuePropertyPreset<double> p = Presets.FirstOrDefault(n => n.Value == Framerate);
      bool update = false;      
      // A fixed preset always overwrites Framerate. With presets 24, 25 and 30 and Framerate 25,
      // selecting 30 sets Framerate to 30.
      if (!sel.IsCustom)
      {
        update = true;
      }
      else
      {
        // A custom preset overwrites Framerate only when it is overridden and the current
        // Framerate matches some preset. Otherwise the value stays as it is, and the user types a
        // value and applies it.
        if (sel.IsOverriden && null != p)
        {
          update = true;
        }
      }

      if (update)
      {
        Framerate = sel.Value;
      }

      // The selection may have changed Framerate, so the command's enabled state is re-queried
      // even when nothing was written.
      ApplyCommand.OnCanExecuteChanged();
    }

    public static readonly DependencyProperty FramerateProperty =
      DependencyProperty.Register("Framerate", typeof(double), typeof(InspectorItemFramerate), new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnFramerateChanged)));

    public double Framerate
    {
      get { return (double)GetValue(FramerateProperty); }
      set { SetValue(FramerateProperty, value); }
    }

    private static void OnFramerateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((InspectorItemFramerate)d).OnFramerateChanged(e);
    }

    protected virtual void OnFramerateChanged(DependencyPropertyChangedEventArgs e)
    {
      ApplyCommand.OnCanExecuteChanged();
    }

    #endregion

    #region events

    /// <summary>
    /// Processes Loaded event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnInspectorItemFramerateLoaded(object sender, RoutedEventArgs e)
    {
      // sorts framerate item collection
      ListCollectionView list = CollectionViewSource.GetDefaultView(PART_comboBox.ItemsSource) as ListCollectionView;
      // The default view is shared with the index lookup in OnPresetsChanged. Refresh re-sorts the
      // existing items with PresetsComparer.
      if (null != list)
      {
        list.CustomSort = new PresetsComparer<double>();
        list.Refresh();
      }
    }

    /// <summary>
    /// Every keystroke re-queries CanExecuteApplyCommand, so the apply button tracks whether the
    /// text parses to a new value.
    /// </summary>
    private void PART_FramerateTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      ApplyCommand.OnCanExecuteChanged();
    }
    #endregion
  }
}
