/*
 * Inspector rows that edit a double or int property with a combined textbox and slider. When the
 * data context changes, the row takes two converters from its resources and sets each one's Param
 * from the property. It then gives both to the slider, which uses them to map between text, slider
 * and stored values. InspectorItemComboSliderA adds fine mouse dragging, whose step per pixel
 * depends on the control width and the Shift and Ctrl keys. It also sets the bound property's
 * Changing flag while an edit is in progress. The reset button and a double click on the slider
 * both restore the property's default.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Braveren.AppFramework;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Interaction logic for InspectorItemComboSlider.xaml
    /// </summary>
    public partial class InspectorItemComboSlider : UserControl
    {
        public InspectorItemComboSlider()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both branches do the same thing and differ only in the property type they cast to.
            if (this.DataContext is ValuePropertyDouble || this.DataContext is ValuePropertyInt)
            {
                // These converters come from the control's resources, and their Param is changed
                // for each new data context before the slider gets them.
                ValuePropertyDoubleConverter textMapper = this.Resources["TextMapper"] as ValuePropertyDoubleConverter;
                ValuePropertyDoubleConverter sliderMapper = this.Resources["SliderMapper"] as ValuePropertyDoubleConverter;

                if (this.DataContext is ValuePropertyDouble)
                {
                    ValuePropertyDouble prop = this.DataContext as ValuePropertyDouble;

                    if (textMapper != null)
                    {
                        textMapper.Param = prop.TextConverterParam;
                        xSlider.TextMapper = textMapper;
                    }

                    if (sliderMapper != null)
                    {
                        sliderMapper.Param = prop.ControlConverterParam;
                        xSlider.SliderMapper = sliderMapper;
                    }
                }
                else if (this.DataContext is ValuePropertyInt)
                {
                    ValuePropertyInt prop = this.DataContext as ValuePropertyInt;

                    if (textMapper != null)
                    {
                        textMapper.Param = prop.TextConverterParam;
                        xSlider.TextMapper = textMapper;
                    }

                    if (sliderMapper != null)
                    {
                        sliderMapper.Param = prop.ControlConverterParam;
                        xSlider.SliderMapper = sliderMapper;
                    }
                }
            }
        }

        /// <summary>
        /// The reset button and a double click on the slider both restore the default value.
        /// </summary>
        private void btReset_Click(object sender, RoutedEventArgs e)
        {
            ValuePropertyBase prop = this.DataContext as ValuePropertyBase;

            if (prop != null)
            {
                prop.ResetValueToDefault();
            }
        }

        private void xSlider_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ValuePropertyBase prop = this.DataContext as ValuePropertyBase;

            if (prop != null)
            {
                prop.ResetValueToDefault();
            }
        }
    }

    /// <summary>
    /// Recomputes SmallChange whenever the range changes or a drag begins, and replaces the base
    /// drag with a finer one.
    /// </summary>
    public class InspectorItemComboSliderA : TextboxSliderCombo
    {
        /// <summary>
        /// Smallest useful step in value units, recomputed by SetSmallChange; 0.1 is used until the
        /// control has a width.
        /// </summary>
        private double MinSliderChange = 0.1;

        /// <summary>
        /// Divides the step used in Ctrl and default dragging; a larger value gives finer movement.
        /// </summary>
        public double MouseScaler = 5;


        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            SetSmallChange();
        }
        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);
            SetSmallChange();
        }


        /// <summary>
        /// Changing stays true on the property from drag start until StopChanging clears it.
        /// </summary>
        protected override void StartChanging()
        {
            base.StartChanging();

            ValuePropertyBase prop = this.DataContext as ValuePropertyBase;

            if (prop != null)
            {
                prop.Changing = true;
            }
        }

        protected override void StopChanging()
        {
            base.StopChanging();

            ValuePropertyBase prop = this.DataContext as ValuePropertyBase;

            if (prop != null)
            {
                prop.Changing = false;
            }
        }

        /// <summary>
        /// Optional converters; when null, the matching mapping step is skipped.
        /// </summary>
        public IValueConverter TextMapper { get; set; }
        public IValueConverter SliderMapper { get; set; }

        /// <summary>
        /// When get is true, the text mapping is undone and then the slider mapping is applied;
        /// when get is false, the reverse happens in the mirrored order. Both converters must
        /// return a double or the cast throws.
        /// </summary>
        protected override void TextBoxValueChange(ref double value, bool get)
        {

            if (get)
            {
                if (TextMapper != null)
                {
                    value = (double)TextMapper.ConvertBack(value, typeof(double), null, null);
                }

                if (SliderMapper != null)
                {
                    value = (double)SliderMapper.Convert(value, typeof(double), null, null);
                }
            }
            else
            {
                if (SliderMapper != null)
                {
                    value = (double)SliderMapper.ConvertBack(value, typeof(double), null, null);
                }

                if (TextMapper != null)
                {
                    value = (double)TextMapper.Convert(value, typeof(double), null, null);
                }
            }
        }


        /// <summary>
        /// Position at the previous drag event, so each move adds only the change since then.
        /// </summary>
        private Point LastMousePos;
        /// <summary>
        /// Value range covered by one horizontal pixel of the control.
        /// </summary>
        private double ValuePerPix;

        protected override void BaseMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            LastMousePos = e.GetPosition(this);
            // because it could be that the maximum value is changed during 
            // the dragging, re-initilaize the values
            SetSmallChange();

            base.BaseMouseLeftButtonDown(sender, e);
        }

        /// <summary>
        /// Example: Minimum 0, Maximum 10 and width 200 give ValuePerPix 0.05 and MinSliderChange
        /// 0.005. Decimals 2 with no TextMapper then raises it to 0.01, unless
        /// ValueChangeGranularity is larger.
        /// </summary>
        private void SetSmallChange()
        {
            // With no width yet, the earlier values are kept, so ValuePerPix stays 0 until a valid
            // layout pass.
            if (ActualWidth == 0)
                return;

            ValuePerPix = (double)(Maximum - Minimum) / (double)(ActualWidth);
            MinSliderChange = ValuePerPix / 10;

            if (MinSliderChange < this.ValueChangeGranularity)
            {
                MinSliderChange = this.ValueChangeGranularity;
            }

            double newSmallChange;

            // One unit in the last shown decimal is taken through the TextMapper's ConvertBack, so
            // the step is measured in the stored value's units.
            if (TextMapper != null)
            {
                newSmallChange = (double)TextMapper.ConvertBack(Math.Pow(10, -this.Decimals), typeof(double), null, null);
            }
            else
            {
                newSmallChange = Math.Pow(10,-this.Decimals);
            }

            if (MinSliderChange < newSmallChange)
            {
                MinSliderChange = newSmallChange;
            }

            this.SmallChange = MinSliderChange;

        }

        protected override void BaseMouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.Captured == this)
            {
                // only do the hack stuff below when the slider change per pixel is below the smallest slider change
                // otherwise the standard implementation makes more sense

                if (MinSliderChange > ValuePerPix)
                {
                    // When a pixel already moves less than the smallest step, the base drag is
                    // used as is.
                    base.BaseMouseMove(sender, e);
                    return;
                }
 
                double currentX = e.GetPosition(this).X;
                double relativeChangeX = currentX - LastMousePos.X;
                double newValue;
                
                // With ValuePerPix 0.05, MinSliderChange 0.01 and MouseScaler 5, each pixel adds
                // 0.05 with Shift, 0.002 with Ctrl, and (0.002 + 0.05) / 2 = 0.026 with neither
                // key.
                if ((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) > 0 ||
                    (Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) > 0)
                {
                    // use current changedGranularity
                    newValue = this.Value + relativeChangeX * ValuePerPix;
                }
                else if ((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) > 0 ||
                        (Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) > 0)
                {
                    // use minimum slider change
                    newValue = this.Value + relativeChangeX * MinSliderChange / MouseScaler;
                }
                else
                {
                    // do the middle thing
                    newValue = this.Value + relativeChangeX * (MinSliderChange / MouseScaler + ValuePerPix) / 2;
                }

                // The new value is kept inside Minimum and Maximum, since it is built from
                // increments and not from the pointer's position.
                if (newValue > Maximum)
                {
                    newValue = Maximum;
                }
                else if (newValue < Minimum)
                {
                    newValue = Minimum;
                }


                Value = newValue;
                // Moving the reference point makes the next move count only its own pixels.
                LastMousePos = e.GetPosition(this);

            }
            else
            {
                base.BaseMouseMove(sender, e);
            }
        }
    }
}
