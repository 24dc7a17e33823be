using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using Quran.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quran.Tests
{
    /// <summary>
    /// Sets the library up as its host program would: the settings of this test assembly's config, and
    /// user settings saved in a scratch folder. The library keeps process-wide settings, so tests run one at a time.
    /// </summary>
    public static class Library
    {
        static Library()
        {
            string scratch = Path.Combine(Path.GetTempPath(), "quran-tests");
            // This can be overridden so that the folder matches where db/setup.sh wrote the
            // indexes.
            AppPath = Environment.GetEnvironmentVariable("QURAN_APP_DIR") ?? "/tmp/quran-app/";
            // Mono keeps user-scoped settings under these folders. Pointing them at the scratch
            // folder keeps test runs away from the real user's settings.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(scratch, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(scratch, "data"));
            // Mono's settings provider reads the config of the entry assembly, which a test domain lacks;
            // its hook for web applications points it at this domain's config file instead, when the settings are first read.
            typeof(ApplicationSettingsBase).Assembly.GetType("System.Configuration.CustomizableFileSettingsProvider")
                .GetField("webConfigurationFileMapType", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, typeof(DomainConfigFileMap));
            // This is read only after the hook is set, so it comes from this test assembly's
            // config.
            ConnectionString = Settings.DefaultDbConnectionString;
        }

        public static string ConnectionString { get; private set; }

        /// <summary>
        /// The application folder that the Api classes take as appPath, where db/setup.sh writes the search indexes.
        /// </summary>
        public static string AppPath { get; private set; }

        /// <summary>
        /// Calling this runs the static constructor before a test touches the library.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Runs the action and fails if it has not finished within half a minute, so that a call that never ends fails its test.
        /// </summary>
        public static void Finishes(Action action)
        {
            // On a timeout the task keeps running in the background. An exception thrown by the
            // action comes back from Wait wrapped in an AggregateException.
            Assert.True(Task.Run(action).Wait(TimeSpan.FromSeconds(30)), "did not finish within half a minute");
        }

        /// <summary>
        /// Hands the library the HTTP context of a request from this machine, as its web front end does, until disposed.
        /// </summary>
        public static IDisposable WebRequest()
        {
            // The virtual root is "/", the physical root is AppPath, there is no page or query,
            // and the output is discarded.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppPath, "", "", TextWriter.Null));
            return new WebRequestEnd();
        }

        private class WebRequestEnd : IDisposable
        {
            public void Dispose()
            {
                // Clearing the context keeps it from reaching later tests.
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// Registers a new user and logs it in; returns its username.
        /// </summary>
        public static string LogInNewUser(string password)
        {
            // A fresh random name gives each test its own user, with no lessons or profile.
            string username = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // 1 is success. Codes 2 to 6 are the refusals checked in RulesTests.
            Assert.Equal(1, User.Create(username, password, "نام مادر؟", "مریم", username + "@example.com"));
            Assert.Equal(1, Authenticator.Authenticate(username, password));
            return username;
        }

        /// <summary>
        /// Creates the personal profile of the logged-in user.
        /// </summary>
        public static PersonalProfile CreateProfile()
        {
            PersonalProfile profile = new PersonalProfile(AppPath);
            // Unlike User.Create, success here is 0.
            Assert.Equal(0, profile.Create("رضا", "کریمی", "کارشناسی", "02188776655", "09121234567", "تهران، خیابان انقلاب",
                "معلم", 98, "تهران", Gender.Male, "1360/05/12"));
            return profile;
        }

        private class DomainConfigFileMap : ConfigurationFileMap
        {
            public DomainConfigFileMap()
                : base(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
            {
            }
        }
    }
}
