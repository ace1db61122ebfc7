namespace Braveren.AppFramework
{
    /// <summary>
    /// Locks properties together; the lock control marks the group from the first to the last.
    /// </summary>
    public class PropertyLocking
    {
        public PropertyLocking(params ValuePropertyBase[] lockedProperties)
        {
            LockedProperties = lockedProperties;
            foreach (ValuePropertyBase property in lockedProperties)
                property.PropertyLocking = this;
        }

        public ValuePropertyBase[] LockedProperties { get; private set; }

        /// <summary>
        /// Free for the view; InspectorLockControl keeps the first property's offset here.
        /// </summary>
        public object Tag { get; set; }
    }
}
