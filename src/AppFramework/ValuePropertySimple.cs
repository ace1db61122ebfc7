/*
 * Holds the simpler inspector properties. The bool and colour properties carry a typed Value
 * through ValueProperty<T>. The label, trigger and item list derive straight from
 * ValuePropertyBase and report through ChangeEvent under their own names. Hint, visible, enabled
 * and selected are accepted but never stored.
 */
using System.Collections.ObjectModel;

namespace Braveren.AppFramework
{
    public class ValuePropertyBool : ValueProperty<bool>
    {
        public ValuePropertyBool(string name, string hint, bool defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }

    /// <summary>
    /// A colour; the third bool of the constructor is UpDateOnEveryKey.
    /// </summary>
    public class ValuePropertyColor : ValueProperty<System.Drawing.Color>
    {
        public ValuePropertyColor(string name, string hint, System.Drawing.Color defaultValue, bool visible, bool enabled, bool updateOnEveryKey, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
            // Set after base construction, because no base constructor takes this flag and its
            // setter is protected.
            UpDateOnEveryKey = updateOnEveryKey;
        }
    }

    /// <summary>
    /// A text shown as it is (its Name); it holds no value.
    /// </summary>
    public class ValuePropertyLabel : ValuePropertyBase
    {
        /// <summary>
        /// No change handler is passed, so a label starts with no ChangeEvent subscriber.
        /// </summary>
        public ValuePropertyLabel(string name, string hint)
            : base(name, null, null)
        {
        }
    }

    /// <summary>
    /// A button: Trigger() reports ChangeEvent "Trigger".
    /// </summary>
    public class ValuePropertyTrigger : ValuePropertyBase
    {
        public ValuePropertyTrigger(string name, string hint, string caption, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, customizedControlType, change)
        {
            Caption = caption;
        }

        public string Caption { get; private set; }

        public void Trigger()
        {
            // Calls OnChange directly: no state changes, so PropertyChanged is never raised, and
            // each call reaches the handlers, even twice in a row.
            OnChange(this, "Trigger");
        }
    }

    /// <summary>
    /// A choice of one of Items; SelectedItem is its index (-1: none).
    /// </summary>
    public class ValuePropertyItemList : ValuePropertyBase
    {
        private readonly ObservableCollection<string> _items = new ObservableCollection<string>();
        /// <summary>
        /// Stays -1 until an index is set. SetProperty reports only real changes, so setting 2
        /// twice raises the events once.
        /// </summary>
        private int _selectedItem = -1;

        public ValuePropertyItemList(string name, string hint, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, customizedControlType, change)
        {
        }

        public ObservableCollection<string> Items
        {
            get { return _items; }
        }

        public int SelectedItem
        {
            get { return _selectedItem; }
            // The index is not checked against Items: any int is stored, and changing Items leaves
            // it as it was.
            set { SetProperty(ref _selectedItem, value, "SelectedItem"); }
        }

        public void AddItem(string item)
        {
            // Goes through the observable collection, so views bound to Items see the entry.
            // SelectedItem is not touched.
            _items.Add(item);
        }
    }
}
