/*
 * Compares two presets by their custom flag first, then by value through the default comparer of
 * T.
 */
using System.Collections;
using System.Collections.Generic;
using Braveren.AppFramework;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Sorts ValuePropertyPreset&lt;T&gt; items (ListCollectionView.CustomSort): custom presets
    /// last, the others by Value ascending.
    /// </summary>
    public class PresetsComparer<T> : IComparer
    {
        public int Compare(object x, object y)
        {
            // An item of any other type throws InvalidCastException here.
            ValuePropertyPreset<T> presetX = (ValuePropertyPreset<T>)x;
            ValuePropertyPreset<T> presetY = (ValuePropertyPreset<T>)y;

            // false sorts before true, so a custom x against a plain y gives true.CompareTo(false)
            // = 1 and x goes after y; two custom presets compare as equal.
            if (presetX.IsCustom || presetY.IsCustom)
                return presetX.IsCustom.CompareTo(presetY.IsCustom);

            return Comparer<T>.Default.Compare(presetX.Value, presetY.Value);
        }
    }
}
