using System;
using System.Configuration;
using System.IO;
using System.Reflection;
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
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(scratch, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(scratch, "data"));
            // Mono's settings provider reads the config of the entry assembly, which a test domain lacks;
            // its hook for web applications points it at this domain's config file instead, when the settings are first read.
            typeof(ApplicationSettingsBase).Assembly.GetType("System.Configuration.CustomizableFileSettingsProvider")
                .GetField("webConfigurationFileMapType", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, typeof(DomainConfigFileMap));
            ConnectionString = Settings.DefaultDbConnectionString;
        }

        public static string ConnectionString { get; private set; }

        public static void Init()
        {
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
