/*
 * Groups a frequency, Q and gain value into one property bag shown through the EqBandProperty data
 * template, and forwards a change of any of the three as a change of the whole band. A band is
 * built either from three supplied values or, as a placeholder, by setting IsDummy to true on a
 * default instance. The band's Changing flag follows the sub-value that last reported it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    [Serializable()]
    public class EqBandValueProperty : ValuePropertyBag
    {
        public EqBandValueProperty()
        {
            // A default instance is shown expanded, cannot be collapsed and hides its name.
            IsExpanded = true;
            CanCollapse = false;
            NameVisible = false;
        }

        private ActivateParameterProperty _ActivateParameterProperty;
        public ActivateParameterProperty ActivateParameterProperty { get { return _ActivateParameterProperty; } }

        // freq, q, gain
        private ValuePropertyBase _ValueFreq;
        public ValuePropertyBase ValueFreq { get { return _ValueFreq; } }

        private ValuePropertyBase _ValueQ;
        public ValuePropertyBase ValueQ { get { return _ValueQ; } }

        private ValuePropertyBase _ValueGain;
        public ValuePropertyBase ValueGain { get { return _ValueGain; } }

        public bool IsDummy
        {
            set
            {
                // Only true does anything; setting false leaves the bag untouched.
                if (value == true)
                {
                    this.Name = "DummyEQ";

                    this.CustomizedControlType = "EqBandProperty"; //DataTemplate
                    // The three placeholder values are identical apart from their IDs.
                    this.Add(_ValueFreq = new ValuePropertyDouble("frq", "", (-1), (1), 0, true, true, false, "", null));
                    this.Add(_ValueQ = new ValuePropertyDouble("q", "", (-1), (1), 0, true, true, false, "", null));
                    this.Add(_ValueGain = new ValuePropertyDouble("g", "", (-1), (1), 0, true, true, false, "", null));

                    this._ValueFreq.ChangeEvent += new ChangeEventHandler(ValChanged);
                    this._ValueQ.ChangeEvent += new ChangeEventHandler(ValChanged);
                    this._ValueGain.ChangeEvent += new ChangeEventHandler(ValChanged);
                }
            }

        }

        public EqBandValueProperty(
            string sID,
            string sName,
            ValuePropertyBase vpbFreq,
            ValuePropertyBase vpbQ,
            ValuePropertyBase vpbGain)
        {
            this.ID = sID;
            this.Name = sName;

            this.CustomizedControlType = "EqBandProperty"; //DataTemplate

            // Assigning inside Add keeps the fields and the bag's contents in step; a null
            // argument fails at the latest when its ChangeEvent is subscribed below.
            this.Add(_ValueFreq = vpbFreq);
            this.Add(_ValueQ = vpbQ);
            this.Add(_ValueGain = vpbGain);

            this._ValueFreq.ChangeEvent += new ChangeEventHandler(ValChanged);
            this._ValueQ.ChangeEvent += new ChangeEventHandler(ValChanged);
            this._ValueGain.ChangeEvent += new ChangeEventHandler(ValChanged);
        }

        private void ValChanged(ValuePropertyBase sender, string propertyName)
        {
            bool changed = true;
            // A Changing notification is forwarded only when the band's flag already equalled the
            // sender's before the copy; for example, band false and sender true sets the band to
            // true without raising.
            if (propertyName == "Changing")
            {
                changed = this.Changing == sender.Changing;
                this.Changing = sender.Changing;
            }

            if (changed)
                this.OnChange(this, propertyName);
        }
        /// <summary>
        /// Returns the band that owns a frequency, Q or gain value, or null when the value's parent
        /// is not a band.
        /// </summary>
        public static EqBandValueProperty FromSubProperty(ValuePropertyBase prop)
        {
            EqBandValueProperty parentEq = null;
            if (prop.Parent is EqBandValueProperty)
            {
                parentEq = prop.Parent as EqBandValueProperty;
            }
            return parentEq;
        }
    }
}
