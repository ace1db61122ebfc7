using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    public enum ParentControlQueryAction
    {
        QueryParentControlAction_Attach,
        QueryParentControlAction_Detach
    }

    /// <summary>
    /// A control raises QueryParentControlEvent to ask its ancestors for a host: an ancestor that
    /// handles an attach query sets Host (and may set Caption) and marks it handled.
    /// </summary>
    public static class ParentControlQuery
    {
        public static readonly RoutedEvent QueryParentControlEvent =
            EventManager.RegisterRoutedEvent("QueryParentControl", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ParentControlQuery));
    }

    public class ParentControlQueryArgs : RoutedEventArgs
    {
        public ParentControlQueryArgs(RoutedEvent routedEvent, ParentControlQueryAction action, string caption, ContentControl host)
            : base(routedEvent)
        {
            Action = action;
            Caption = caption;
            Host = host;
        }

        public ParentControlQueryAction Action
        {
            get;
            private set;
        }

        public string Caption
        {
            get;
            set;
        }

        public ContentControl Host
        {
            get;
            set;
        }
    }
}
