/*
 * Inspector row with a knob, text and slider combo bound to a value property. When the data
 * context becomes a ValuePropertyDouble, the user control gives the property's two converter
 * parameters to two converter resources and hands these to the inner combo, which uses them to map
 * values between slider and text. A double click resets the bound value to its default. The inner
 * combo also sets the bound property's Changing flag while a change is in progress.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    public partial class InspectorItemAudioComboSlider : UserControl
    {
        public InspectorItemAudioComboSlider()
        {
            InitializeComponent();
            
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext is ValuePropertyDouble)
            {
                // A resource that is absent or not a ValuePropertyDoubleConverter is skipped, and
                // that mapper on the slider keeps its previous value.
                ValuePropertyDoubleConverter vpdc = (this.Resources["TextMapper"] as ValuePropertyDoubleConverter);
                if (vpdc != null)
                {
                    vpdc.Param = (this.DataContext as ValuePropertyDouble).TextConverterParam;
                    this.xSlider.TextMapper = vpdc;
                }
                ValuePropertyDoubleConverter vpdc2 = (this.Resources["SliderMapper"] as ValuePropertyDoubleConverter);
                if (vpdc2 != null)
                {
                    vpdc2.Param = (this.DataContext as ValuePropertyDouble).ControlConverterParam;
                    this.xSlider.SliderMapper = vpdc2;
                }
            }
        }

        private void xSlider_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Any other data context makes the double click do nothing.
            ValuePropertyBase vpb = this.DataContext as ValuePropertyBase;
            if (vpb != null)
                vpb.ResetValueToDefault();
        }
    }

    public class InspectorItemAudioComboSliderA : KnobTextboxSliderCombo
    {
        public InspectorItemAudioComboSliderA()
        {
        }

        /// <summary>
        /// Runs the base first, then marks the bound property as changing; nothing is marked when
        /// the data context is not a ValuePropertyBase.
        /// </summary>
        protected override void StartChanging()
        {
            base.StartChanging();

            ValuePropertyBase vpb = this.DataContext as ValuePropertyBase;
            if (vpb != null)
                vpb.Changing = true;
        }

        /// <summary>
        /// Clears the flag set in StartChanging, again only for a ValuePropertyBase data context.
        /// </summary>
        protected override void StopChanging()
        {
            base.StopChanging();

            ValuePropertyBase vpb = this.DataContext as ValuePropertyBase;
            if (vpb != null)
                vpb.Changing = false;
        }

        public ValuePropertyDoubleConverter TextMapper
        {
            get;
            set;
        }

        public ValuePropertyDoubleConverter SliderMapper
        {
            get;
            set;
        }

        /// <summary>
        /// With get false the value runs through SliderMapper.ConvertBack and then
        /// TextMapper.Convert; with get true the inverse pair runs in reverse order, so the two
        /// paths undo each other when each converter's ConvertBack inverts its Convert. A null
        /// mapper skips its step and leaves the value unchanged there.
        /// </summary>
        protected override void TextBoxValueChange(ref double value, bool get)
        {
            if (!get)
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
            else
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
        }
    }
}
