namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// A control that carries its own view and container registrations for the settings it shows.
    /// </summary>
    public interface IRegisterViews
    {
        InspectorRegisterViewList RegisterViews { get; }
        InspectorRegisterContainerList RegisterContainers { get; }
    }
}
