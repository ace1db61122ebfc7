/*
 * Provides a content control that holds the state, commands and tooltip texts for a settings
 * item's command buttons, such as delete, lock, help, activate, grab, keyframes and expand-all,
 * all as dependency properties for a template to bind to. A left mouse press on the control moves
 * keyboard focus to the previous element and is then marked handled. Button clicks that bubble up
 * to it are marked handled as well, so neither reaches further ancestors. Default tooltip texts
 * come from StringTranslator, and changing IsExpanded swaps the expand-all tooltip between its
 * expand and collapse texts.
 */
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Holds no logic beyond input handling and the IsExpanded callback; every other member is a
    /// plain dependency property with its wrapper.
    /// </summary>
    public class SettingsCommandsControl: ContentControl
    {
        public SettingsCommandsControl()
        {
            // A handler added with += rather than AddHandler with handledEventsToo runs only while
            // the press is still unhandled, so a press already handled by an inner element does
            // not trigger the focus move.
            MouseLeftButtonDown += new MouseButtonEventHandler(SettingsCommandsControl_MouseLeftButtonDown);

            // Handle button click, if parent of buttons is not a button
            this.AddHandler(Button.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        void SettingsCommandsControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Focus on prev control will make panel's datacontext property
            // will have the correct data, usefull for trigger event/action
            // on panel's to access.
            // For example: make textbox readonly when lock button down
            MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));

            // Marking the press handled stops it from bubbling on to ordinary handlers on
            // ancestors.
            e.Handled = true;
        }

        /// <summary>
        /// Runs for any Button.Click raised inside this control that is still unhandled, and stops
        /// it here so enclosing buttons or handlers do not also receive it.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        #region Properties

        /// <summary>
        /// String and bool properties registered without metadata start as null and false.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SettingsCommandsControl));
        public string Text
        {
            // GetValue returns the effective value by WPF precedence (local, style, default), so
            // this cast can yield null.
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The bool flags such as IsActive, CanDelete, CanGrab and CanActivate are only stored for
        /// bindings; nothing in this class reacts to their changes.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(SettingsCommandsControl));
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public static readonly DependencyProperty HasHelpProperty =
            DependencyProperty.Register("HasHelp", typeof(bool), typeof(SettingsCommandsControl));
        public bool HasHelp
        {
            get { return (bool)GetValue(HasHelpProperty); }
            set { SetValue(HasHelpProperty, value); }
        }

        public static readonly DependencyProperty CanDeleteProperty =
            DependencyProperty.Register("CanDelete", typeof(bool), typeof(SettingsCommandsControl));
        public bool CanDelete
        {
            get { return (bool)GetValue(CanDeleteProperty); }
            set { SetValue(CanDeleteProperty, value); }
        }

        public static readonly DependencyProperty IsLockedProperty =
            DependencyProperty.Register("IsLocked", typeof(bool), typeof(SettingsCommandsControl));
        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        public static readonly DependencyProperty CanEnableKeyframesProperty =
            DependencyProperty.Register("CanEnableKeyframes", typeof(bool), typeof(SettingsCommandsControl));
        public bool CanEnableKeyframes
        {
            get { return (bool)GetValue(CanEnableKeyframesProperty); }
            set { SetValue(CanEnableKeyframesProperty, value); }
        }

        public static readonly DependencyProperty KeyframesEnabledProperty =
            DependencyProperty.Register("KeyframesEnabled", typeof(bool), typeof(SettingsCommandsControl));
        public bool KeyframesEnabled
        {
            get { return (bool)GetValue(KeyframesEnabledProperty); }
            set { SetValue(KeyframesEnabledProperty, value); }
        }

        /// <summary>
        /// The default text is looked up once, when the class's static fields are initialized, so
        /// later changes in translation do not reach this default.
        /// </summary>
        public static readonly DependencyProperty DeleteToolTipProperty =
            DependencyProperty.Register("DeleteToolTip", typeof(string), typeof(SettingsCommandsControl), 
                new PropertyMetadata(StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonDelete_DefaultToolTipText")));
        public string DeleteToolTip
        {
            get { return (string)GetValue(DeleteToolTipProperty); }
            set { SetValue(DeleteToolTipProperty, value); }
        }

        public static readonly DependencyProperty LockToolTipProperty =
            DependencyProperty.Register("LockToolTip", typeof(string), typeof(SettingsCommandsControl), 
                new PropertyMetadata(StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonLock_DefaultToolTipText")));
        public string LockToolTip
        {
            get { return (string)GetValue(LockToolTipProperty); }
            set { SetValue(LockToolTipProperty, value); }
        }

        /// <summary>
        /// Follows the same rule as the other tooltips: its translated default is fixed when the
        /// static field is initialized.
        /// </summary>
        public static readonly DependencyProperty HelpToolTipProperty =
            DependencyProperty.Register("HelpToolTip", typeof(string), typeof(SettingsCommandsControl),
                new PropertyMetadata(StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonHelp_DefaultToolTipText")));
        /// <summary>
        /// Command and command parameter properties default to null until they are bound or set.
        /// </summary>
        public static readonly DependencyProperty HelpCommandProperty =
            DependencyProperty.Register("HelpCommand", typeof(ICommand), typeof(SettingsCommandsControl), new PropertyMetadata());
        public ICommand HelpCommand
        {
            get { return (ICommand)GetValue(HelpCommandProperty); }
            set { SetValue(HelpCommandProperty, value); }
        }

        /// <summary>
        /// Stored as object so a binding can pass any value, including null, as the parameter for
        /// HelpCommand.
        /// </summary>
        public static readonly DependencyProperty HelpCommandParameterProperty =
            DependencyProperty.Register("HelpCommandParameter", typeof(object), typeof(SettingsCommandsControl), new PropertyMetadata());
        public object HelpCommandParameter
        {
            get { return GetValue(HelpCommandParameterProperty); }
            set { SetValue(HelpCommandParameterProperty, value); }
        }

        /// <summary>
        /// Unlike the other tooltips, GrabToolTip has no translated default and starts as an empty
        /// string.
        /// </summary>
        public static readonly DependencyProperty GrabToolTipProperty =
            DependencyProperty.Register("GrabToolTip", typeof(string), typeof(SettingsCommandsControl), new PropertyMetadata(string.Empty));
        public string GrabToolTip
        {
            get { return (string)GetValue(GrabToolTipProperty); }
            set { SetValue(GrabToolTipProperty, value); }
        }

        public static readonly DependencyProperty CanActivateProperty =
            DependencyProperty.Register("CanActivate", typeof(bool), typeof(SettingsCommandsControl));
        public bool CanActivate
        {
            get { return (bool)GetValue(CanActivateProperty); }
            set { SetValue(CanActivateProperty, value); }
        }

        public static readonly DependencyProperty CanGrabProperty =
            DependencyProperty.Register("CanGrab", typeof(bool), typeof(SettingsCommandsControl));
        public bool CanGrab
        {
            get { return (bool)GetValue(CanGrabProperty); }
            set { SetValue(CanGrabProperty, value); }
        }

        public static readonly DependencyProperty DeleteCommandProperty =
            DependencyProperty.Register("DeleteCommand", typeof(ICommand), typeof(SettingsCommandsControl), new PropertyMetadata());
        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public static readonly DependencyProperty DeleteCommandParameterProperty =
            DependencyProperty.Register("DeleteCommandParameter", typeof(object), typeof(SettingsCommandsControl), new PropertyMetadata());
        public object DeleteCommandParameter
        {
            get { return GetValue(DeleteCommandParameterProperty); }
            set { SetValue(DeleteCommandParameterProperty, value); }
        }

        /// <summary>
        /// UnlockCommand has no matching parameter property, unlike the delete, help and activate
        /// commands.
        /// </summary>
        public static readonly DependencyProperty UnlockCommandProperty =
            DependencyProperty.Register("UnlockCommand", typeof(ICommand), typeof(SettingsCommandsControl), new PropertyMetadata());
        public ICommand UnlockCommand
        {
            get { return (ICommand)GetValue(UnlockCommandProperty); }
            set { SetValue(UnlockCommandProperty, value); }
        }

        public static readonly DependencyProperty ActivateCommandProperty =
            DependencyProperty.Register("ActivateCommand", typeof(ICommand), typeof(SettingsCommandsControl), new PropertyMetadata());
        public ICommand ActivateCommand
        {
            get { return (ICommand)GetValue(ActivateCommandProperty); }
            set { SetValue(ActivateCommandProperty, value); }
        }

        public static readonly DependencyProperty ActivateCommandParameterProperty =
            DependencyProperty.Register("ActivateCommandParameter", typeof(object), typeof(SettingsCommandsControl), new PropertyMetadata());
        public object ActivateCommandParameter
        {
            get { return GetValue(ActivateCommandParameterProperty); }
            set { SetValue(ActivateCommandParameterProperty, value); }
        }

        public static readonly DependencyProperty ExpandAllCommandProperty =
            DependencyProperty.Register("ExpandAllCommand", typeof(ICommand), typeof(SettingsCommandsControl), new PropertyMetadata());
        public ICommand ExpandAllCommand
        {
            get { return (ICommand)GetValue(ExpandAllCommandProperty); }
            set { SetValue(ExpandAllCommandProperty, value); }
        } 

        /// <summary>
        /// Only IsExpanded has a change callback. Its default of false matches the expand text that
        /// ExpandedToolTip starts with, so no call is needed at startup.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(SettingsCommandsControl), new UIPropertyMetadata(false, OnIsExpandedChanged));
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// The explicit false here gives the same default the other bool flags get implicitly.
        /// </summary>
        public static readonly DependencyProperty CanExpandAllProperty =
            DependencyProperty.Register("CanExpandAll", typeof(bool), typeof(SettingsCommandsControl), new UIPropertyMetadata(false));
        public bool CanExpandAll
        {
            get { return (bool)GetValue(CanExpandAllProperty); }
            set { SetValue(CanExpandAllProperty, value); }
        }

        /// <summary>
        /// OnIsExpandedChanged overwrites this value on every change of IsExpanded, so a value set
        /// from outside lasts only until the next toggle.
        /// </summary>
        public static readonly DependencyProperty ExpandedToolTipProperty =
            DependencyProperty.Register("ExpandedToolTip", typeof(string), typeof(SettingsCommandsControl),
                new PropertyMetadata(StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonExpandall_ExpandToolTipText")));
        public string ExpandedToolTip
        {
            get { return (string)GetValue(ExpandedToolTipProperty); }
            set { SetValue(ExpandedToolTipProperty, value); }
        }
 
        /// <summary>
        /// The property system calls this only when IsExpanded actually changes. For example, going
        /// from false to true sets the collapse text, and going from true to false restores the
        /// expand text. It reads the new value through the property instead of e.NewValue, and both
        /// give the same result here.
        /// </summary>
        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SettingsCommandsControl scc = d as SettingsCommandsControl;
            if (scc != null)
            {
                // Setting the property from code makes it a local value, which outranks any style
                // setter for ExpandedToolTip.
                scc.ExpandedToolTip = scc.IsExpanded ? StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonExpandall_CollapseToolTipText") :
                    StringTranslator.GetString("AppFramework_AfWPF_SkinPackageDefault_SettingsExpanderControl_ButtonExpandall_ExpandToolTipText");
            }

        }
        #endregion 
    }
}
