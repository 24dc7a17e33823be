namespace Quran.Data
{
    /// <summary>
    /// Result of a lesson; the element of <see cref="LessonResultsList"/>.
    /// </summary>
    public class LessonResult
    {
        public LessonResult()
        {
        }
    }
}
