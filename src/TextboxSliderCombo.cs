using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// A text box and a slider for one value. The value can be typed (committed on Return or focus
    /// loss) or dragged with the left button anywhere outside the text box. An edit runs from
    /// StartChanging to StopChanging.
    /// </summary>
    public class TextboxSliderCombo : RangeBase
    {
        static TextboxSliderCombo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextboxSliderCombo), new FrameworkPropertyMetadata(typeof(TextboxSliderCombo)));
        }

        /// <summary>
        /// Smallest step of a drag; the base drag does not use it, subclasses may.
        /// </summary>
        public double ValueChangeGranularity { get; set; }

        /// <summary>
        /// Decimal places of the text.
        /// </summary>
        public int Decimals { get; set; } = 2;

        /// <summary>
        /// The template's PART_TextBox; null until the template is applied.
        /// </summary>
        protected TextBox _textbox;

        private bool _typing;
        private bool _settingText;
        private Point _lastPos;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textbox = GetTemplateChild("PART_TextBox") as TextBox;
            if (_textbox != null)
            {
                _textbox.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                _textbox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
                _textbox.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBox_LostKeyboardFocus);
                UpdateText();
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            UpdateText();
        }

        private void UpdateText()
        {
            if (_textbox == null)
                return;

            double value = Value;
            TextBoxValueChange(ref value, false);

            _settingText = true;
            _textbox.Text = value.ToString("F" + Decimals);
            _settingText = false;
        }

        /// <summary>
        /// The first change the user makes to the text starts an edit.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_settingText && !_typing)
            {
                _typing = true;
                StartChanging();
            }
        }

        /// <summary>
        /// Return moves the focus to the control, so the text is committed on the focus loss.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Commits typed text; text that is not a number gives the current value back.
        /// </summary>
        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!_typing)
                return;

            double value;
            if (double.TryParse(_textbox.Text, out value))
            {
                TextBoxValueChange(ref value, true);
                Value = value;
            }

            _typing = false;
            StopChanging();
            UpdateText();
        }

        protected virtual void StartChanging()
        {
        }

        protected virtual void StopChanging()
        {
        }

        /// <summary>
        /// get: value is a number read from the text and becomes a control value; otherwise value is
        /// the control value and becomes the number shown. The base leaves it unchanged.
        /// </summary>
        protected virtual void TextBoxValueChange(ref double value, bool get)
        {
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            BaseMouseLeftButtonDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            BaseMouseMove(this, e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            BaseMouseLeftButtonUp(this, e);
        }

        /// <summary>
        /// A press takes the focus (committing any typing) and captures the mouse; the capture
        /// lasts for the drag.
        /// </summary>
        protected virtual void BaseMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Focus();
            _lastPos = e.GetPosition(this);

            if (CaptureMouse())
            {
                StartChanging();
            }

            e.Handled = true;
        }

        /// <summary>
        /// While captured, each pixel moved to the right adds SmallChange, to the left subtracts it.
        /// </summary>
        protected virtual void BaseMouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseCaptured)
            {
                Point pos = e.GetPosition(this);
                Value += (pos.X - _lastPos.X) * SmallChange;
                _lastPos = pos;
            }
        }

        protected virtual void BaseMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// The drag ends however the capture is lost. The event bubbles (the text box captures
        /// too), so only this control's own capture counts.
        /// </summary>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);

            if (e.OriginalSource == this)
            {
                StopChanging();
            }
        }
    }
}
