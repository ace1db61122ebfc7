using System.Collections.Generic;
using System.ComponentModel;

namespace Braveren.AppFramework
{
    /// <summary>
    /// A setting shown by the inspector. Views bind its members through INotifyPropertyChanged;
    /// the model listens through ChangeEvent.
    /// </summary>
    public class ValuePropertyBase : INotifyPropertyChanged
    {
        public delegate void ChangeEventHandler(ValuePropertyBase sender, string propertyName);

        public event ChangeEventHandler ChangeEvent;
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _changing;

        /// <summary>
        /// Hint, visible, enabled and selected of the family's constructors are not stored: nothing
        /// reads them.
        /// </summary>
        protected ValuePropertyBase(string name, string customizedControlType, ChangeEventHandler change)
        {
            Name = name;
            CustomizedControlType = customizedControlType;
            if (change != null)
                ChangeEvent += change;
        }

        public string Name { get; set; }
        public string ID { get; set; }

        /// <summary>
        /// Empty or null selects a built-in view.
        /// </summary>
        public string CustomizedControlType { get; set; }

        /// <summary>
        /// Set by the bag that the property is added to.
        /// </summary>
        public ValuePropertyBase Parent { get; internal set; }

        /// <summary>
        /// Set by the PropertyLocking that holds this property.
        /// </summary>
        public PropertyLocking PropertyLocking { get; internal set; }

        /// <summary>
        /// When true, the text views commit on every key rather than on Return or focus loss.
        /// </summary>
        public bool UpDateOnEveryKey { get; protected set; }

        /// <summary>
        /// True while a drag or typing is in progress; a real change raises ChangeEvent "Changing".
        /// </summary>
        public bool Changing
        {
            get { return _changing; }
            set { SetProperty(ref _changing, value, "Changing"); }
        }

        /// <summary>
        /// Puts the value back to the default given at construction; a property without a value
        /// has nothing to reset.
        /// </summary>
        public virtual void ResetValueToDefault()
        {
        }

        protected void OnChange(ValuePropertyBase sender, string propertyName)
        {
            if (ChangeEvent != null)
                ChangeEvent(sender, propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores a new value and, only when it differs, raises PropertyChanged and ChangeEvent
        /// with propertyName.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;
            OnPropertyChanged(propertyName);
            OnChange(this, propertyName);
        }
    }

    /// <summary>
    /// The shape shared by the typed properties: a Value with the default it resets to.
    /// </summary>
    public abstract class ValueProperty<T> : ValuePropertyBase
    {
        private readonly T _default;
        private T _value;

        protected ValueProperty(string name, string hint, T defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, customizedControlType, change)
        {
            _value = _default = defaultValue;
        }

        public T Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value, "Value"); }
        }

        public override void ResetValueToDefault()
        {
            Value = _default;
        }
    }
}
