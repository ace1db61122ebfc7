using System.Collections.Generic;

namespace Braveren.AppFramework
{
    /// <summary>
    /// A text; the third bool of the constructor is UpDateOnEveryKey.
    /// </summary>
    public class ValuePropertyString : ValueProperty<string>
    {
        public ValuePropertyString(string name, string hint, string defaultValue, bool visible, bool enabled, bool updateOnEveryKey, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
            UpDateOnEveryKey = updateOnEveryKey;
            DisplayLines = 1;
        }

        public int DisplayLines { get; set; }

        /// <summary>
        /// The view is at least this many characters wide; 0 sets no minimum.
        /// </summary>
        public int MinChars { get; set; }
    }

    /// <summary>
    /// A file path.
    /// </summary>
    public class ValuePropertyFile : ValueProperty<string>
    {
        public ValuePropertyFile(string name, string hint, string defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }
    }

    /// <summary>
    /// A list of entries edited as one text; the third bool of the constructor is UpDateOnEveryKey.
    /// </summary>
    public class ValuePropertyMultiEntryString : ValueProperty<IList<string>>
    {
        public ValuePropertyMultiEntryString(string name, string hint, IList<string> defaultValue, bool visible, bool enabled, bool updateOnEveryKey, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
            UpDateOnEveryKey = updateOnEveryKey;
        }

        /// <summary>
        /// Placeholder shown for a new entry.
        /// </summary>
        public string NewEntryText { get; set; }

        /// <summary>
        /// Entries offered for autocompletion; may be null.
        /// </summary>
        public IEnumerable<string> PredefinedEntries { get; set; }

        public int DisplayLines { get; set; }
    }

    /// <summary>
    /// A text (Value) with its font. Name is the caption of the font editor's window.
    /// </summary>
    public class ValuePropertyTextAndFont : ValueProperty<string>
    {
        private string _fontFamily = "Segoe UI";
        private double _fontSize = 12;
        private bool _bold;
        private bool _italic;

        public ValuePropertyTextAndFont(string name, string hint, string defaultValue, bool visible, bool enabled, bool selected, string customizedControlType, ChangeEventHandler change)
            : base(name, hint, defaultValue, visible, enabled, selected, customizedControlType, change)
        {
        }

        public string FontFamily
        {
            get { return _fontFamily; }
            set { SetProperty(ref _fontFamily, value, "FontFamily"); }
        }

        public double FontSize
        {
            get { return _fontSize; }
            set { SetProperty(ref _fontSize, value, "FontSize"); }
        }

        public bool Bold
        {
            get { return _bold; }
            set { SetProperty(ref _bold, value, "Bold"); }
        }

        public bool Italic
        {
            get { return _italic; }
            set { SetProperty(ref _italic, value, "Italic"); }
        }
    }
}
