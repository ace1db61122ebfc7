/*
 * Describes a parameter entry whose child properties sit at remembered positions in its own bag.
 * The entry is one value child, one "Enable Keyframes" child and one "Activate" child. The IsDummy
 * setter builds these children and records each one's position. The accessor properties then read
 * the children back through those positions. FromSubProperty goes the other way, from a child to
 * its owning entry.
 */
using System;
using System.Xml.Serialization;

namespace Braveren.AppFramework.WPF
{
    [Serializable]
    public class ExtendedParameterValuePropertyBase : ValuePropertyBag
    {
        /// <summary>
        /// The entry always shows expanded, cannot be collapsed and keeps its name hidden.
        /// </summary>
        public ExtendedParameterValuePropertyBase()
        {
            IsExpanded = true;
            CanCollapse = false;
            NameVisible = false;
        }

        /// <summary>
        /// Each index holds -1 until IsDummy adds the matching child.
        /// </summary>
        protected int iValuePropertyIdx = -1;
        protected int iKeyframePropIdx = -1;
        protected int iActivatePropIdx = -1;

        public bool IsDummy
        {
            set
            {
                // Setting false leaves the bag unchanged.
                if (value == true)
                {
                    Name = "DummyEx";
                    CustomizedControlType = "KeyframedProperty";

                    Add(new Braveren.AppFramework.ValuePropertyDouble("prop", "", -1, 1, 0.0, true, true, false, "", null));
                    // Count - 1 is the index of the child just added, so each index must be read
                    // right after its own Add.
                    iValuePropertyIdx = Count - 1;
                    Add(new EnableKeyframesProperty("Enable Keyframes", "", true, true, true, false, null, null));
                    iKeyframePropIdx = Count - 1;
                    Add(new ActivateParameterProperty("Activate", "", true, true, true, false, null, null));
                    iActivatePropIdx = Count - 1;

                }

            }
        }

        // convinience accesor functions
        public virtual ValuePropertyBase ValueProperty
        {
            get { return this[iValuePropertyIdx] as ValuePropertyBase; }
        }
        
        public virtual EnableKeyframesProperty EnableKeyframesProperty
        {
            get 
            {
                // Returns null when no keyframe child has been added.
                if (iKeyframePropIdx >= 0)
                {
                    return this[iKeyframePropIdx] as EnableKeyframesProperty;
                }

                return null;
            }
        }

        public virtual ActivateParameterProperty ActivateParameterProperty
        {
            get 
            {
                // Returns null when no activate child has been added.
                if (iActivatePropIdx >= 0)
                {
                    return this[iActivatePropIdx] as ActivateParameterProperty; 
                }

                return null;
            }
        }

        // a static hepler function to check if this propertybase is the direct parent of a specified subproperty
        public static ExtendedParameterValuePropertyBase FromSubProperty(ValuePropertyBase prop)
        {
            // Returns null unless the direct parent is this type.
            ExtendedParameterValuePropertyBase eprop = null;

            if (prop.Parent is ExtendedParameterValuePropertyBase)
            {
                eprop = prop.Parent as ExtendedParameterValuePropertyBase;
            }

            return eprop;
        }
    }
}
