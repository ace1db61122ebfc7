using System;
using System.Windows;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Searches up and down the visual tree by type or name.
    /// </summary>
    public static class VisualTree
    {
        /// <summary>
        /// The nearest ancestor assignable to T, or null.
        /// </summary>
        public static T FindAssignableParent<T>(DependencyObject start) where T : DependencyObject
        {
            return FindAssignableParent<T>(start, false);
        }

        public static T FindAssignableParent<T>(DependencyObject start, bool includeSelf) where T : DependencyObject
        {
            return FindAncestorOrSelf(includeSelf ? start : VisualTreeHelper.GetParent(start), typeof(T), null) as T;
        }

        public static DependencyObject FindAssignableParent(DependencyObject start, Type type)
        {
            return FindAncestorOrSelf(VisualTreeHelper.GetParent(start), type, null);
        }

        /// <summary>
        /// Walks up from start (included) to the first element assignable to find. Returns null when
        /// an element assignable to stopAt comes first; a null stopAt never stops.
        /// </summary>
        public static DependencyObject FindAncestorOrSelf(DependencyObject start, Type find, Type stopAt)
        {
            for (DependencyObject current = start; current != null; current = VisualTreeHelper.GetParent(current))
            {
                if (find.IsInstanceOfType(current))
                {
                    return current;
                }

                if (stopAt != null && stopAt.IsInstanceOfType(current))
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// The first descendant assignable to T, depth first, or null.
        /// </summary>
        public static T FindAssignableChild<T>(DependencyObject parent) where T : DependencyObject
        {
            return FindDescendant(parent, child => child is T) as T;
        }

        /// <summary>
        /// The first descendant with the given Name, depth first, or null.
        /// </summary>
        public static FrameworkElement FindChild(DependencyObject parent, string name)
        {
            return FindDescendant(parent, child => child is FrameworkElement && ((FrameworkElement)child).Name == name) as FrameworkElement;
        }

        private static DependencyObject FindDescendant(DependencyObject parent, Predicate<DependencyObject> match)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (match(child))
                {
                    return child;
                }

                DependencyObject found = FindDescendant(child, match);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
