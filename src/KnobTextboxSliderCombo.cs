using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// The knob form of TextboxSliderCombo: PART_KnobSlider is turned by the value (from -135
    /// degrees at Minimum to 135 at Maximum), and the text box is shown only in edit mode. A click
    /// without a drag enters edit mode; a commit or focus loss leaves it.
    /// </summary>
    public class KnobTextboxSliderCombo : TextboxSliderCombo
    {
        static KnobTextboxSliderCombo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(KnobTextboxSliderCombo), new FrameworkPropertyMetadata(typeof(KnobTextboxSliderCombo)));
        }

        private FrameworkElement _knob;
        private Point _pressPoint;
        private int _clickCount;
        private bool _dragged;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _knob = GetTemplateChild("PART_KnobSlider") as FrameworkElement;
            TurnKnob();

            // Added after the base's handler, so the text is committed before the box is hidden.
            if (_textbox != null)
            {
                _textbox.LostKeyboardFocus += delegate { SetEditMode(false); };
            }
        }

        /// <summary>
        /// Shows the text box with its text selected for typing, or hides it.
        /// </summary>
        public void SetEditMode(bool edit)
        {
            _textbox.Visibility = edit ? Visibility.Visible : Visibility.Hidden;

            if (edit)
            {
                _textbox.Focus();
                _textbox.SelectAll();
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            TurnKnob();
        }

        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);
            TurnKnob();
        }

        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            TurnKnob();
        }

        private void TurnKnob()
        {
            if (_knob != null && Maximum > Minimum)
            {
                _knob.RenderTransform = new RotateTransform(270 * (Value - Minimum) / (Maximum - Minimum) - 135);
            }
        }

        protected override void BaseMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.BaseMouseLeftButtonDown(sender, e);

            _pressPoint = e.GetPosition(this);
            _clickCount = e.ClickCount;
            _dragged = false;
        }

        /// <summary>
        /// Moving past the system drag distance makes the press a drag rather than a click.
        /// </summary>
        protected override void BaseMouseMove(object sender, MouseEventArgs e)
        {
            base.BaseMouseMove(sender, e);

            Vector moved = e.GetPosition(this) - _pressPoint;
            if (IsMouseCaptured && (Math.Abs(moved.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                                    Math.Abs(moved.Y) >= SystemParameters.MinimumVerticalDragDistance))
            {
                _dragged = true;
            }
        }

        /// <summary>
        /// The click is reported after BaseMouseLeftButtonUp, and only for a press this control
        /// captured.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            bool click = IsMouseCaptured && !_dragged;

            base.OnMouseLeftButtonUp(e);

            if (click)
            {
                OnMouseClickHelperEvent(this, new MouseClickHelperEventArgs(_clickCount, e.GetPosition(this), e.ChangedButton));
            }
        }

        /// <summary>
        /// A single click opens the text box; the second click of a double-click does not.
        /// </summary>
        protected virtual void OnMouseClickHelperEvent(object sender, MouseClickHelperEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                SetEditMode(true);
            }
        }
    }
}
