/*
 * Provides an Expander for settings groups that takes its look from a theme style keyed by its own
 * type. It carries register view and container lists plus item source, template selector, panel
 * and container style selector properties for its template to bind to. EditTextChanged events that
 * bubble up from EditTextControl children are re-raised as this control's own bubbling
 * EditTextChanged event, carrying the same new text.
 */
namespace Braveren.AppFramework.WPF
{
  using System.Collections;
  using System.Windows;
  using System.Windows.Controls;

  public class SettingsExpandableControl : Expander, IRegisterViews
  {
    static SettingsExpandableControl()
    {
      // Without this override the control would use the plain Expander style instead of one
      // defined for SettingsExpandableControl.
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingsExpandableControl), new FrameworkPropertyMetadata(typeof(SettingsExpandableControl)));
    }

    public SettingsExpandableControl()
    {
      // Assigning new lists here gives each instance its own collections rather than the single
      // default instances stored in the metadata below.
      this.RegisterViews = new InspectorRegisterViewList();
      this.RegisterContainers = new InspectorRegisterContainerList();
    }

    private FrameworkElement _expandSite;

    /// <summary>
    /// Subscribes to child edit notifications each time a template is applied.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      // Attach to EditTextChanged event, once however often the template is applied
      this.RemoveHandler(EditTextControl.EditTextChangedEvent, new EditTextChangedEventHandler(OnEditTextChanged));
      // Removing first keeps one registration even when the template is applied repeatedly. A new
      // delegate for the same method and target compares equal, so the removal matches.
      this.AddHandler(EditTextControl.EditTextChangedEvent, new EditTextChangedEventHandler(OnEditTextChanged));
    }

    #region inspector dependency property

    /// <summary>
    /// These metadata defaults are single shared instances. The constructor replaces the two list
    /// defaults for each control.
    /// </summary>
    public static readonly DependencyProperty RegisterViewsProperty =
       DependencyProperty.Register("RegisterViews", typeof(InspectorRegisterViewList), typeof(SettingsExpandableControl), new UIPropertyMetadata(new InspectorRegisterViewList()));
    public static readonly DependencyProperty RegisterContainersProperty =
      DependencyProperty.Register("RegisterContainers", typeof(InspectorRegisterContainerList), typeof(SettingsExpandableControl), new UIPropertyMetadata(new InspectorRegisterContainerList()));
    /// <summary>
    /// ItemsSource, ItemTemplateSelector, ItemsPanel and ItemContainerStyleSelector default to null
    /// and only pass values through to the template.
    /// </summary>
    public static readonly DependencyProperty ItemsSourceProperty =
      DependencyProperty.Register("ItemsSource", typeof(IList), typeof(SettingsExpandableControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty ItemTemplateSelectorProperty =
      DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(SettingsExpandableControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty ItemsPanelProperty =
      DependencyProperty.Register("ItemsPanel", typeof(ItemsPanelTemplate), typeof(SettingsExpandableControl), new UIPropertyMetadata(null));
    public static readonly DependencyProperty ItemContainerStyleSelectorProperty =
      DependencyProperty.Register("ItemContainerStyleSelector", typeof(StyleSelector), typeof(SettingsExpandableControl), new UIPropertyMetadata(null));
    public InspectorRegisterViewList RegisterViews
    {
      get
      {
        return (InspectorRegisterViewList)GetValue(RegisterViewsProperty);
      }
      set
      {
        SetValue(RegisterViewsProperty, value);
      }
    }
    public InspectorRegisterContainerList RegisterContainers
    {
      get { return (InspectorRegisterContainerList)GetValue(RegisterContainersProperty); }
      set { SetValue(RegisterContainersProperty, value); }
    }
    public IList ItemsSource
    {
      get { return (IList)GetValue(ItemsSourceProperty); }
      set { SetValue(ItemsSourceProperty, value); }
    }
    public DataTemplateSelector ItemTemplateSelector
    {
      get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
      set { SetValue(ItemTemplateSelectorProperty, value); }
    }
    public ItemsPanelTemplate ItemsPanel
    {
      get { return (ItemsPanelTemplate)GetValue(ItemsPanelProperty); }
      set { SetValue(ItemsPanelProperty, value); }
    }
    public StyleSelector ItemContainerStyleSelector
    {
      get { return (StyleSelector)GetValue(ItemContainerStyleSelectorProperty); }
      set { SetValue(ItemContainerStyleSelectorProperty, value); }
    }
    #endregion

    #region inspector event

    // EditTextChanged define
    public static readonly RoutedEvent EditTextChangedEvent = EventManager.RegisterRoutedEvent("EditTextChanged", RoutingStrategy.Bubble, typeof(EditTextChangedEventHandler), typeof(SettingsExpandableControl));

    /// <summary> Occurs when Text is changed </summary>
    public event EditTextChangedEventHandler EditTextChanged
    {
      add { AddHandler(EditTextChangedEvent, value); }
      remove { RemoveHandler(EditTextChangedEvent, value); }
    }

    /// <summary>
    /// EditTextChanged protected routed event handler.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event data holding the new text.</param>
    protected virtual void OnEditTextChanged(object sender, EditTextChangedEventArgs e)
    {
      // Raises a separate routed event owned by this control from this element, so outer listeners
      // can subscribe at the settings-group level. The original child event is not marked handled
      // and keeps bubbling.
      RaiseEvent(new EditTextChangedEventArgs(EditTextChangedEvent, e.NewText));
    }
    #endregion

    #region expander dependency property

    /// <summary>
    /// Defaults to true, so a settings group can collapse unless this is turned off.
    /// </summary>
    public static readonly DependencyProperty CanCollapseProperty =
      DependencyProperty.Register("CanCollapse", typeof(bool), typeof(SettingsExpandableControl), new UIPropertyMetadata(true));

    public bool CanCollapse
    {
      get { return (bool)GetValue(CanCollapseProperty); }
      set { SetValue(CanCollapseProperty, value); }
    }

    #endregion

  }
}
