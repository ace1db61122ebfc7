namespace Braveren.AppFramework.WPF
{
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Interaction logic for InspectorItemSlider.xaml
  /// </summary>
  public partial class InspectorItemSlider : UserControl
  {
    public InspectorItemSlider()
    {
      InitializeComponent();
    }

    #region methods

    /// <summary>
    /// Slider_MouseDown handles MouseDow event
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
    private void Slider_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // DataContext must be a ValuePropertyBase; anything else throws a NullReferenceException.
      ValuePropertyBase vp = (sender as Slider).DataContext as ValuePropertyBase;
      // Preview events are used so Changing is set before the Slider itself handles the press and
      // starts the drag. It stays true until the matching mouse-up.
      vp.Changing = true;
    }

    /// <summary>
    /// Slider_MouseUp handles MouseUp event
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
    private void Slider_MouseUp(object sender, MouseButtonEventArgs e)
    {
      ValuePropertyBase vp = (sender as Slider).DataContext as ValuePropertyBase;
      vp.Changing = false;
    }

    /// <summary>
    /// Double-click restores the property's default value.
    /// </summary>
    private void Slider_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      ValuePropertyBase vp = (sender as Slider).DataContext as ValuePropertyBase;
      vp.ResetValueToDefault();
    }
    #endregion
  }
}
