namespace Quran
{
    /// <summary>
    /// Reads the application settings that <see cref="Settings"/> parses.
    /// </summary>
    public static class AppSettingsProvider
    {
        public static string Get(string key)
        {
            // The hard cast throws if the stored value is not a string.
            return (string)UserSettings.Default[key];
        }
    }
}
