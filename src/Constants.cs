/*
 * Shared enumerations for users, credentials, lessons, chapters, media files and event logging,
 * plus a struct of fixed string constants, all in the Quran namespace.
 */
namespace Quran
{
    public enum Gender { Male, Female }
    public enum SkillLevel { Excellent, Good, Normal, Weak }
    public enum ChapterType { Maki, Madani }
    public enum UserCredentialsStatus { Valid, IncorrectPassword, IncorrectUsername, NotApproved, Banned }
    public enum AnswerListType { CorrectAnswers, UserAnswers}
    public enum LearningProfileStatus { NoLessonPreTestNotTaken, NoLessonPreTestTaken, AwaitingSarfMatchingResults, ClausesCreated, ExamExpired, ExamNotExpired, ExamFailed, ExamPassed }
    public enum FileType { Voice, Video}
    public enum EventLevel { Information, Warning, Error, Critical }
    public enum EventPriority { Low, Normal, High, Error }
    /// <summary>
    /// Holds only const members, so it is never used as an instance; each value is copied into
    /// calling code at compile time.
    /// </summary>
    public struct Constants {
        public const string PRETEST_RESULTS_SESS_KEY = "82142F11-9D7A-4991-AAEE-24CE1A883AD2";
        public const string PRETEST_ANSWERS_SESS_KEY = "78E32210-C8CF-4453-88F0-3EA9942AA0A1";
        public const string DEFAULT_USER_GUID = "d64cf223-edf2-45fe-9b63-0916cabec674";
    }
}
