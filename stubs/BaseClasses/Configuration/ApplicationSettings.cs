// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System.Configuration;

namespace BaseClasses.Configuration
{
    /// <summary>The site's settings, read from the appSettings of its configuration.</summary>
    public class ApplicationSettings
    {
        private static readonly ApplicationSettings _current = new ApplicationSettings();

        public static ApplicationSettings Current { get { return _current; } }

        public string AppRootPath { get { return ConfigurationManager.AppSettings["AppRootPath"]; } }
        public string SignInPageUrl { get { return ConfigurationManager.AppSettings["SignInPageUrl"]; } }
        public string SignedOutPageUrl { get { return ConfigurationManager.AppSettings["SignedOutPageUrl"]; } }
    }
}
