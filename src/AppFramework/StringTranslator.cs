using System.Resources;

namespace Braveren.AppFramework
{
    /// <summary>
    /// Looks texts up in the library's string table (StringTranslator.resx).
    /// </summary>
    public static class StringTranslator
    {
        /// <summary>
        /// Read straight from the embedded table: a ResourceManager would first read the
        /// assembly's attributes, and so load WPF (ThemeInfo), where only the model is loaded.
        /// </summary>
        private static readonly ResourceSet _strings = new ResourceSet(
            typeof(StringTranslator).Assembly.GetManifestResourceStream(typeof(StringTranslator).FullName + ".resources"));

        /// <summary>
        /// Returns the key itself when the table has no text for it.
        /// </summary>
        public static string GetString(string key)
        {
            return _strings.GetString(key) ?? key;
        }
    }
}
