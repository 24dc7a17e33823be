/*
 * Exposes the lesson reads for three kinds of lessons (sarf, nahv and tajvid) through instance
 * methods. Each method creates a new TrainingManager and returns whatever that manager returns,
 * unchanged, adding no checks, caching or error handling.
 */
namespace Quran.Api
{
    /// <summary>
    /// Holds no state. Because every call builds its own manager, and that manager builds its own
    /// data-access object, calls share nothing and a Training instance can be reused freely.
    /// </summary>
    public class Training
    {
        public Quran.Data.SarfLessonList GetAllSarfLessonsTitle()
        {
            return new Quran.Data.Bll.TrainingManager().GetAllSarfLessonsTitle();
        }

        public Quran.Data.SarfLesson GetSarfLesson(int lessonId)
        {
            return new Quran.Data.Bll.TrainingManager().GetSarfLesson(lessonId);
        }

        /// <summary>
        /// Returns one NahvLesson for the given id, as the manager's method of the same name does.
        /// </summary>
        public Quran.Data.NahvLesson GetNahvLessons(int lessonId)
        {
            return new Quran.Data.Bll.TrainingManager().GetNahvLessons(lessonId);
        }

        public Quran.Data.NahvLessonList GetAllNahvLessonsTitle()
        {
            return new Quran.Data.Bll.TrainingManager().GetAllNahvLessonsTitle();
        }

        public Quran.Data.TajvidVoiceTrainingList GetAllTajvidVoiceLessons()
        {
            return new Quran.Data.Bll.TrainingManager().GetAllTajvidVoiceLessons();
        }

    public Quran.Data.TajvidTraining GetTajvidLesson(int lessonId)
    {
      return new Quran.Data.Bll.TrainingManager().GetTajvidLesson(lessonId);
    }

    /// <summary>
    /// Returns a TajvidTrainingList, while GetTajvidLesson returns a single TajvidTraining for one
    /// id.
    /// </summary>
    public Quran.Data.TajvidTrainingList GetAllTajvidLessonsTitle()
        {
            return new Quran.Data.Bll.TrainingManager().GetAllTajvidLessonsTitle();
        }
    }
}
