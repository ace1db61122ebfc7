using System.Windows.Controls;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// The text box used by the inspector items; it keeps the TextBox look.
    /// </summary>
    public class BraverenTextBox : TextBox
    {
    }
}
