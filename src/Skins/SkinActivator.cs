namespace Braveren.AppFramework.WPF.Skins
{
  using System.Windows;

  /// <summary> Makes the package's resources available to the application.</summary>
  public static class SkinActivator
  {
    private static bool _activated;

    /// <summary>
    /// Merges the settings-panel templates into the application's resources, once. Without an
    /// Application there is nothing to merge into, so it does nothing.
    /// </summary>
    public static void Activate()
    {
      if (_activated || Application.Current == null)
        return;

      var panels = new Resources_Panels1();
      panels.InitializeComponent();
      Application.Current.Resources.MergedDictionaries.Add(panels);
      _activated = true;
    }
  }
}
