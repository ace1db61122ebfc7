namespace Braveren.AppFramework.WPF.Skins
{
  /// <summary> The default skin package as published through PublicInterface.</summary>
  public interface ISkinPackageDefault
  {
    /// <summary> Views the package registers for the inspector template selector.</summary>
    InspectorRegisterViewList InpspectorRegisterViews { get; }
  }
}
