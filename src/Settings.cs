/*
 * Exposes application settings as typed static properties that read AppSettingsProvider on every
 * access, with no caching. Integer and boolean properties parse the raw string with int.Parse or
 * bool.Parse, so a missing or malformed value throws where it is used rather than at startup.
 * String properties return the stored text as is.
 */
namespace Quran
{
    public static class Settings
    {
        #region App Settings Driven
        /// <summary>
        /// Default value of the Sarf score when it cannot be determined.
        /// e.g. success on first lesson/quiz/... time.
        /// </summary>
        public static int DefaultSarfScore
        {
            // Parsed fresh on each get, so "5" gives 5 and a blank value throws FormatException.
            get { return int.Parse(AppSettingsProvider.Get("DefaultSarfScore")); }
        
        }

        public static int InitialLessonSarfTestScoreChange
        {
            get { return int.Parse(AppSettingsProvider.Get("InitialLessonSarfTestScoreChange")); }
        }

        public static int MaxSarfScore
        {
            get { return int.Parse(AppSettingsProvider.Get("MaxSarfScore")); }
        }

        public static int MinSarfScore
        {
            get { return int.Parse(AppSettingsProvider.Get("MinSarfScore")); }
        }

        public static int ExamValidityHours
        {
            get { return int.Parse(AppSettingsProvider.Get("ExamValidityHours")); }
        }

        public static bool BypassCache
        {
            // bool.Parse accepts only "true" or "false", in any case; values such as "1" or "yes"
            // throw.
            get { return bool.Parse(AppSettingsProvider.Get("BypassCache")); }
        }

        public static bool EnableAlgorithmValidation
        {
            get { return bool.Parse(AppSettingsProvider.Get("EnableAlgorithmValidation")); }
        }

        public static bool EnableUserAuthorization
        {
            get { return bool.Parse(AppSettingsProvider.Get("EnableUserAuthorization")); }
        }

        public static bool EnableOwnershipVerfication
        {
            get { return bool.Parse(AppSettingsProvider.Get("EnableOwnershipVerfication")); }
        }

        public static string DefaultDbConnectionString
        {
            // SqlConnectionFactory hands this to every SqlConnection it creates.
            get { return AppSettingsProvider.Get("DefaultDbConnectionString"); }
        }

        public static string CaptchaEncryptionKey
        {
            get { return AppSettingsProvider.Get("CaptchaEncryptionKey"); }
        }

        public static string CaptchaSalt
        {
            get { return AppSettingsProvider.Get("CaptchaSalt"); }
        }
        #endregion
    }
}
