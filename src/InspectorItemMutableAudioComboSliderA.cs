/*
 * Extends the inspector audio combo slider with a mute caption and three bubbling routed events
 * for left-button down, up and click on the knob. On each left press the control hit-tests its
 * PART_KnobSlider template part to record whether the knob or the rest of the control was hit;
 * that area goes out with the down event and is reused by the later up and click events.
 * ShowMuteText turns true whenever the value lands on Minimum, so a template can show MuteText in
 * place of the number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
    
    public class InspectorItemMutableAudioComboSliderA : InspectorItemAudioComboSliderA
    {
        /// <summary>
        /// Maps the CLR event onto the routed event, so handlers added here also receive it when it
        /// is raised by this control.
        /// </summary>
        public event AudioComboMouseButtonEventHandler KnobLeftButtonClick
        {
            add
            {
                AddHandler(KnobLeftButtonClickEvent, value);
            }
            remove
            {
                RemoveHandler(KnobLeftButtonClickEvent, value);
            }
        }

        public event AudioComboMouseButtonEventHandler KnobLeftButtonDown
        {
            add
            {
                AddHandler(KnobLeftButtonDownEvent, value);
            }
            remove
            {
                RemoveHandler(KnobLeftButtonDownEvent, value);
            }
        }

        public event AudioComboMouseButtonEventHandler KnobLeftButtonUp
        {
            add
            {
                AddHandler(KnobLeftButtonUpEvent, value);
            }
            remove
            {
                RemoveHandler(KnobLeftButtonUpEvent, value);
            }
        }

        /// <summary>
        /// Backed by ShowMuteTextProperty so templates can bind or trigger on it; defaults to
        /// false.
        /// </summary>
        public bool ShowMuteText
        {
            get { return (bool)GetValue(ShowMuteTextProperty); }
            set { SetValue(ShowMuteTextProperty, value); }
        }

        /// <summary>
        /// Caption for the muted state, backed by MuteTextProperty and defaulting to Mute.
        /// </summary>
        public string MuteText
        {
            get { return (string)GetValue(MuteTextProperty); }
            set { SetValue(MuteTextProperty, value); }
        }

        public InspectorItemMutableAudioComboSliderA()
        {
            Value = int.MaxValue; // Just so it begins off and doesn't initially fire a ShowMuteText = false event
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);

            // A tolerance is used instead of equality on doubles; for example, with Minimum 0 a
            // new value of 0.000004 counts as muted and 0.00002 does not.
            this.ShowMuteText = Math.Abs(newValue - Minimum) < 0.00001;
        }

        /// <summary>
        /// Has no effect until the template has supplied the text box.
        /// </summary>
        public void SetEditingState(bool value)
        {
            if (_textbox == null)
                return;
            
            SetEditMode(value);
        }

        /// <summary>
        /// Raises the click event after the base handling, with the area recorded at the last left
        /// press rather than a fresh hit test.
        /// </summary>
        protected override void OnMouseClickHelperEvent(object sender, MouseClickHelperEventArgs e)
        {
            base.OnMouseClickHelperEvent(sender, e);

            RaiseEvent(new AudioComboMouseButtonEventArgs(KnobLeftButtonClickEvent, e.ClickCount, _clickedArea, e.ClickedPoint, e.ChangedButton));
        }

        /// <summary>
        /// Set on each left press and read by the up and click events; before any press it holds
        /// the enum's default value.
        /// </summary>
        AudioComboKnobClickedArea _clickedArea;
        protected override void BaseMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.BaseMouseLeftButtonDown(sender, e);

            // The hit test runs in the knob part's own coordinates, and a non-null result means
            // the pointer is over it; a missing part or a miss both report the whole control.
            FrameworkElement faderControl = VisualTree.FindChild(this, "PART_KnobSlider");
            if (faderControl != null)
            {
                HitTestResult result = VisualTreeHelper.HitTest(faderControl, e.GetPosition(faderControl));
                if (result != null)
                {
                    _clickedArea = AudioComboKnobClickedArea.KnobSlider;
                }
                else
                {
                    _clickedArea = AudioComboKnobClickedArea.EntireControl;
                }
            }
            else
            {
                _clickedArea = AudioComboKnobClickedArea.EntireControl;
            }

            // The down event reports the position relative to this control, while the click event
            // passes on the helper's point as given.
            RaiseEvent(new AudioComboMouseButtonEventArgs(KnobLeftButtonDownEvent, e.ClickCount, _clickedArea, e.GetPosition(this), MouseButton.Left));
        }

        protected override void BaseMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.BaseMouseLeftButtonUp(sender, e);

            // Reports the area from the matching press, not where the button was released.
            RaiseEvent(new AudioComboMouseButtonEventArgs(KnobLeftButtonUpEvent, e.ClickCount, _clickedArea, e.GetPosition(this), MouseButton.Left));
        }

        /// <summary>
        /// The three events bubble, so an ancestor can handle knob presses from any slider inside
        /// it by adding a handler for these fields.
        /// </summary>
        public static readonly RoutedEvent KnobLeftButtonClickEvent = EventManager.RegisterRoutedEvent("KnobLeftButtonClickEvent",
                                                                                                         RoutingStrategy.Bubble, 
                                                                                                         typeof(AudioComboMouseButtonEventHandler), 
                                                                                                         typeof(InspectorItemMutableAudioComboSliderA));
        public static readonly RoutedEvent KnobLeftButtonDownEvent = EventManager.RegisterRoutedEvent("KnobLeftButtonDownEvent",
                                                                                                         RoutingStrategy.Bubble, 
                                                                                                         typeof(AudioComboMouseButtonEventHandler), 
                                                                                                         typeof(InspectorItemMutableAudioComboSliderA));
        public static readonly RoutedEvent KnobLeftButtonUpEvent = EventManager.RegisterRoutedEvent("KnobLeftButtonUpEvent",
                                                                                                         RoutingStrategy.Bubble, 
                                                                                                         typeof(AudioComboMouseButtonEventHandler), 
                                                                                                         typeof(InspectorItemMutableAudioComboSliderA));
        
        
        /// <summary>
        /// ShowMuteText is recomputed on every value change, so a value set on it directly lasts
        /// only until the next change.
        /// </summary>
        public static readonly DependencyProperty ShowMuteTextProperty = DependencyProperty.Register("ShowMuteText",
                                                                            typeof(bool),
                                                                            typeof(InspectorItemMutableAudioComboSliderA),
                                                                            new PropertyMetadata(false));
        public static readonly DependencyProperty MuteTextProperty = DependencyProperty.Register("MuteText",
                                                                            typeof(string),
                                                                            typeof(InspectorItemMutableAudioComboSliderA),
                                                                            new PropertyMetadata("Mute"));
    }
}
