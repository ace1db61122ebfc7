/*
 * Builds a tree of settings: a bag is itself a property, so bags can nest. Each child added
 * through Add or AddProperty gets this bag as its Parent before it enters the observable list.
 */
using System.Collections.ObjectModel;

namespace Braveren.AppFramework
{
    /// <summary>
    /// A group of properties; the inspector shows its ValuePropertyList as children.
    /// </summary>
    public class ValuePropertyBag : ValuePropertyBase
    {
        private readonly ObservableCollection<ValuePropertyBase> _valuePropertyList = new ObservableCollection<ValuePropertyBase>();

        public ValuePropertyBag()
            : this(null)
        {
        }

        public ValuePropertyBag(string name)
            : base(name, null, null)
        {
            // A new bag can be collapsed and shows its name. IsExpanded keeps its default of
            // false, so the bag starts collapsed.
            CanCollapse = true;
            NameVisible = true;
        }

        public ObservableCollection<ValuePropertyBase> ValuePropertyList
        {
            get { return _valuePropertyList; }
        }

        public int Count
        {
            get { return _valuePropertyList.Count; }
        }

        public ValuePropertyBase this[int index]
        {
            get { return _valuePropertyList[index]; }
        }

        public bool IsExpanded { get; set; }
        public bool CanCollapse { get; set; }
        public bool NameVisible { get; set; }

        /// <summary>
        /// Appends the property and makes this bag its Parent.
        /// </summary>
        public void Add(ValuePropertyBase property)
        {
            // Parent is set before the list raises its change, so CollectionChanged handlers
            // already see the child's Parent.
            property.Parent = this;
            _valuePropertyList.Add(property);
        }

        /// <summary>
        /// Only passes the property to Add, so both calls behave alike.
        /// </summary>
        public void AddProperty(ValuePropertyBase property)
        {
            Add(property);
        }
    }
}
