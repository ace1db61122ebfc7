namespace Braveren.AppFramework.WPF
{
  using System;

  [Serializable()]
  public class ActivateParameterProperty : ValuePropertyBool
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ActivateParameterProperty"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="hint">The hint.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <param name="visible">if set to <c>true</c> [visible].</param>
    /// <param name="enabled">if set to <c>true</c> [enabled].</param>
    /// <param name="selected">if set to <c>true</c> [selected].</param>
    /// <param name="customizedControlType">Type of the customized control.</param>
    /// <param name="change">The change.</param>
    public ActivateParameterProperty(string name, string hint, bool defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ValuePropertyBase.ChangeEventHandler change)
      : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
    {
      // Always replaces the customizedControlType argument passed to the base constructor, so this
      // property always uses the "ActivateParameter" control.
      CustomizedControlType = "ActivateParameter";
    }
  }
}
