/*
 * Defines the bounded number properties. ValuePropertyRange<T> keeps Minimum and Maximum beside
 * the Value and default that it inherits from ValueProperty<T>. The double and int classes only
 * fix T. The bounds are stored as given: Value is set through ValueProperty<T> without being
 * clamped to them, and a default outside the range is kept.
 */
namespace Braveren.AppFramework
{
    /// <summary>
    /// A number between Minimum and Maximum. The converter params scale it for the text box and
    /// the slider (ValuePropertyDoubleConverter.Param); null leaves it unchanged.
    /// </summary>
    public abstract class ValuePropertyRange<T> : ValueProperty<T>
    {
        protected ValuePropertyRange(string name, string hint, T minimum, T maximum, T defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// The bounds can be set only at construction, while any code may change the converter
        /// params later.
        /// </summary>
        public T Minimum { get; private set; }
        public T Maximum { get; private set; }

        public double? TextConverterParam { get; set; }
        public double? ControlConverterParam { get; set; }
    }

    public class ValuePropertyDouble : ValuePropertyRange<double>
    {
        /// <summary>
        /// Example: new ValuePropertyDouble("Gain", hint, 0, 1, 0.5, …) starts with Value 0.5.
        /// After Value is set to 0.8, ResetValueToDefault puts it back to 0.5.
        /// </summary>
        public ValuePropertyDouble(string name, string hint, double minimum, double maximum, double defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, minimum, maximum, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }

    public class ValuePropertyInt : ValuePropertyRange<int>
    {
        public ValuePropertyInt(string name, string hint, int minimum, int maximum, int defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, minimum, maximum, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }

    /// <summary>
    /// Adds no members to ValuePropertyInt, so code that checks the concrete type can tell it apart
    /// from a plain int range.
    /// </summary>
    public class ValuePropertyIntCaptionedRange : ValuePropertyInt
    {
        public ValuePropertyIntCaptionedRange(string name, string hint, int minimum, int maximum, int defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, minimum, maximum, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }
}
