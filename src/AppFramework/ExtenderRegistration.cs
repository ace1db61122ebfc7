namespace Braveren.AppFramework
{
    /// <summary>
    /// A plug-in of the host: it names the services it depends on and publishes, then is
    /// initialised.
    /// </summary>
    public abstract class ExtenderRegistration
    {
        public enum Error
        {
            OK,
            Error
        }

        public abstract Error GetDependencies(out string[] depending, out string[] publishing);

        public abstract Error Init();
    }
}
