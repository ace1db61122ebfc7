/*
 * Hosts a toggle button that shows or hides a font attribute editor for the text-and-font property
 * in its DataContext. The editor is taken from the control's resources on the first click. It is
 * then placed either in a host found by raising an attach query up the element tree or, if no
 * ancestor supplies a host, in a new window that this control creates and later closes. Hiding
 * either closes that window or raises a detach query. Whenever the editor unloads from its host,
 * it is detached from its parent and the button state is reset.
 */
using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorTextAndItemFontAttributeControl.xaml
    /// </summary>
    public partial class InspectorTextAndItemFontAttributeControl : UserControl
    {
        /// <summary>
        /// Fetched once from resources; it may end up inside a window owned here or inside a host
        /// supplied by an ancestor.
        /// </summary>
        private BraverenFontAttributeControl _FontControl = null;
        /// <summary>
        /// Set only while the editor is shown in a window created by this control; the hide path
        /// checks it to choose which route to take.
        /// </summary>
        private Window _FontControlDefaultParent = null;

        public InspectorTextAndItemFontAttributeControl()
        {
            InitializeComponent();
        }

        private void FontButtonClick(object sender, RoutedEventArgs e)
        {
            if (_FontControl == null)
            {
                _FontControl = Resources["FontControl"] as BraverenFontAttributeControl;

                // If the resource is missing or of another type, the click does nothing and the
                // button state stays unchanged.
                if (_FontControl == null)
                    return;

                // DataContext is copied only at this first fetch.
                _FontControl.DataContext = DataContext;
            }

            // Toggle
            FontButton.State = (FontButton.State == 0) ? 1 : 0;

            ShowFontControl(FontButton.State == 1);
        }

        private void ShowFontControl(bool bShow)
        {
            ValuePropertyTextAndFont vpFont = DataContext as ValuePropertyTextAndFont;

            if (bShow)
            {
                string caption = "Font Attributes";
                _FontControl.Unloaded += OnFontControlUnloaded;      // Since FontControl can be hosted somewhere else  

                if (vpFont != null)
                    caption = vpFont.Name;

                // See if there is a parent control handling this query
                var query = new ParentControlQueryArgs(ParentControlQuery.QueryParentControlEvent, ParentControlQueryAction.QueryParentControlAction_Attach, caption, null);
                this.RaiseEvent(query);

                // A new window is used when no ancestor handled the query, or when one handled it
                // without supplying a host.
                if (!query.Handled || query.Host == null)
                {
                    _FontControlDefaultParent = new Window();
                    _FontControlDefaultParent.WindowStyle = WindowStyle.SingleBorderWindow;
                    _FontControlDefaultParent.SizeToContent = SizeToContent.WidthAndHeight;
                    _FontControlDefaultParent.Title = query.Caption;
                    _FontControlDefaultParent.Content = _FontControl;
                    _FontControlDefaultParent.Show();
                }
                else
                    query.Host.Content = _FontControl;
            }
            else
            {
                if (_FontControlDefaultParent != null)
                {
                    // Content is cleared before closing so the editor is detached from the window
                    // and can be given a parent again on the next show.
                    _FontControlDefaultParent.Content = null;
                    _FontControlDefaultParent.Close();
                    _FontControlDefaultParent = null;
                }
                else
                {
                    // Close the control if there is resource that manages this control
                    var query = new ParentControlQueryArgs(ParentControlQuery.QueryParentControlEvent, ParentControlQueryAction.QueryParentControlAction_Detach, "",
                        _FontControl.Parent as ContentControl);
                    this.RaiseEvent(query);
                }
            }
        }

        private void OnFontControlUnloaded(object sender, RoutedEventArgs e)
        {
            _FontControl.Unloaded -= OnFontControlUnloaded;

            if (_FontControl.Parent is ContentControl)
                (_FontControl.Parent as ContentControl).Content = null;

            // Resetting to 0 keeps the toggle in step when the editor leaves its host some other
            // way, so the next click shows it again.
            FontButton.State = 0;
        }
    }
}
