using System.Collections.Generic;

namespace Braveren.AppFramework
{
    /// <summary>
    /// The host's skin service: the host implements and publishes it; skin packages add their
    /// description to Packages.
    /// </summary>
    public interface ISkin
    {
        IList<PackageInfo> Packages { get; }
    }

    /// <summary>
    /// The description of a skin package, declared in its packageinfo.xaml.
    /// </summary>
    public class PackageInfo
    {
    }
}
