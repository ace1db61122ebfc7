namespace Braveren.AppFramework.WPF
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for InspectorItemFile.xaml
  /// </summary>
  public partial class InspectorItemFile : UserControl
  {
    /// <summary>
    /// The control has no content or logic of its own beyond loading its XAML.
    /// </summary>
    public InspectorItemFile()
    {
      InitializeComponent();
    }
  }
}
