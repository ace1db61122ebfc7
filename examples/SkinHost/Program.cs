using System;
using System.Collections.Generic;
using System.Windows;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF.Skins;

namespace SkinHost
{
    /// <summary>
    /// The host's part of the skin service: the list that SkinPackage.Init adds its PackageInfo to.
    /// </summary>
    public class HostSkin : ISkin
    {
        private List<PackageInfo> _packages = new List<PackageInfo>();

        public IList<PackageInfo> Packages
        {
            get { return _packages; }
        }
    }

    /// <summary>
    /// Example host: loads the skin package as the framework's host does and shows its test GUI.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            // SkinActivator merges the package's resources into the application, so it comes first.
            Application app = new Application();

            SkinPackage package = new SkinPackage();
            string[] depending, publishing;
            package.GetDependencies(out depending, out publishing);

            // The package depends on ISkin, which this host provides.
            PublicInterface.Publish<ISkin>(new HostSkin());

            if (package.Init() != ExtenderRegistration.Error.OK)
                return 1;

            Window window = new Window();
            window.Title = package.Description;
            window.Width = 600;
            window.Height = 700;
            window.Content = new DefaultPackageTestControl();
            return app.Run(window);
        }
    }
}
