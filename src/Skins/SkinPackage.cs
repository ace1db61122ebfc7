/*
 * Registers the default skin package with the extender framework. GetDependencies declares that it
 * needs ISkin and publishes ISkinPackageDefault. Init publishes the package, then loads a resource
 * dictionary by reflection and adds its package info to the skin and its inspector views to this
 * package's list.
 */
namespace Braveren.AppFramework.WPF.Skins
{
  using System;
  using System.Windows;

  /// <summary> SkinPackage resource provider.</summary>
  public class SkinPackage : ExtenderRegistration, ISkinPackageDefault, IPublicInterface
  {
    #region Constructors

    /// <summary> public constructor </summary>
    public SkinPackage()
    {
      // Activator must be created before anything else
      SkinActivator.Activate();
    }

    #endregion

    #region private members

    /// <summary>
    /// These static arrays are handed out directly by GetDependencies, so every instance reports
    /// the same dependency and publish names.
    /// </summary>
    private static string[] dependon = new string[] { "ISkin" };
    private static string[] publish = new string[] { "ISkinPackageDefault" };

    InspectorRegisterViewList _inspectorViews = new InspectorRegisterViewList();
    #endregion

    #region public methods

    /// <summary> Gets the package description.</summary>
    public string Description
    {
      get { return "SkinPackageDefault"; }
    }

    /// <summary> Returns dependencies required by Skin.</summary>
    /// <param name="depending">depending list</param>
    /// <param name="publishing">publish list</param>
    public override ExtenderRegistration.Error GetDependencies(out string[] depending, out string[] publishing)
    {
      depending = dependon;
      publishing = publish;
      return Error.OK;
    }

    /// <summary>Skin initialization</summary>
    /// <returns>Returns Braveren.AppFramework.ExtenderRegistration.Error.OK on succeed, or Braveren.AppFramework.ExtenderRegistration.Error.Error
    /// otherwise.</returns>
    public override ExtenderRegistration.Error Init()
    {
      // Publishing happens before the ISkin check, so the package stays published even when Init
      // returns Error.
      PublicInterface.Publish(this as ISkinPackageDefault);
      ISkin skinpackage = PublicInterface.Get<ISkin>();
      if (null != skinpackage)
      {
        var type = Type.GetType("Braveren.AppFramework.WPF.Skins.DefaultPackageInfoResource");
        // The dictionary is created by its full type name, and InitializeComponent is invoked
        // through reflection so that its XAML content is loaded.
        var dictionary = (ResourceDictionary)System.Activator.CreateInstance(type);
        var mi = type.GetMethod("InitializeComponent");
        mi.Invoke(dictionary, null);

        // The entries "Info" and "InspectorRegisterViewList" must exist with these types, or the
        // casts throw.
        PackageInfo info = (PackageInfo)dictionary["Info"];
        skinpackage.Packages.Add(info);

        var views = (InspectorRegisterViewList)dictionary["InspectorRegisterViewList"];
        PublicInterface.Get<ISkinPackageDefault>();
        // Views are appended, so each further call to Init adds the same views again.
        InpspectorRegisterViews.AddRange(views);

        return Error.OK;
      }
      else
      {
        return Error.Error;
      }
    }
    #endregion

    public InspectorRegisterViewList InpspectorRegisterViews
    {
      get { return _inspectorViews; }
    }
  }
}
