namespace Braveren.AppFramework.WPF
{
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;

  /// <summary>
  /// Interaction logic for InspectorItemColorControl.xaml
  /// </summary>
  public partial class InspectorColorControl : UserControl
  {
    public InspectorColorControl()
    {
      InitializeComponent();
      // The handler is attached once, in the constructor, so only CurrentColor changes picked from
      // the embedded color control reach the data context.
      ColorControl.PropertyChanged += new PropertyChangedEventHandler(OnColorChanged);
      Loaded += new RoutedEventHandler(InspectorColorControl_Loaded);
    }

    private void InspectorColorControl_Loaded(object sender, RoutedEventArgs e)
    {
      try
      {
        // Walks up the visual tree and attaches the translated tooltip only when an ancestor is
        // named "SettingsPanel"; elsewhere the color control has no tooltip.
        DependencyObject parentObj = this;
        while ((parentObj = VisualTreeHelper.GetParent(parentObj)) != null)
        {
          FrameworkElement parent = parentObj as FrameworkElement;
          if (null != parent && parent.Name == "SettingsPanel")
          {
            CustomToolTipService.SetContent(ColorControl, StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_Inspector_InspectorColorControl_ColorTooltip"));
            CustomToolTipExtension.AttachToolTip(ColorControl);
          }
        }
      }
      catch (Exception) { }
    }

    /// <summary>
    /// OnColorChanged process the color changed event from UI control.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
    private void OnColorChanged(object sender, PropertyChangedEventArgs e)
    {
      // Other property notifications from the color control are ignored.
      if (e.PropertyName == "CurrentColor")
      {
        ValuePropertyColor value = DataContext as ValuePropertyColor;
        // Without a ValuePropertyColor as DataContext there is nowhere to write the color, so the
        // change is dropped.
        if (null == value)
        {
          return;
        }

        // All four channels, alpha included, are carried over to the System.Drawing color.
        Color color = ColorControl.CurrentColor;

        // gets current color
        System.Drawing.Color newValue = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        
        // update data context if value is different
        if (value.Value != newValue)
        {
          // Only reached when the color really differs, so picking the same color does not assign
          // Value again.
          value.Value = newValue;
        }
      }
    }
  }
}
