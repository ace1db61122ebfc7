/*
 * Code-behind for a resource dictionary whose content comes from its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Braveren.AppFramework.WPF.Skins
{
    public partial class DefaultPackageInfoResource : ResourceDictionary
    {
        public DefaultPackageInfoResource()
        {
        }
    }
}
