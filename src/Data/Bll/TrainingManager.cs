/*
 * Forwards each lesson query to one TrainingDal. The constructor creates it and every method of
 * the same instance reuses it. No method validates ids, caches results or catches exceptions, so
 * anything the data-access layer returns or throws reaches the caller as is.
 */
namespace Quran.Data.Bll
{
    public class TrainingManager
    {
        /// <summary>
        /// Set only in the constructor, so it is never null once the object is built.
        /// </summary>
        private Dal.SqlServer.TrainingDal dal;

        public TrainingManager()
        {
            dal = new Dal.SqlServer.TrainingDal();
        }
        public SarfLessonList GetAllSarfLessonsTitle()
        {
            return dal.GetAllSarfLessonsTitle();
        }
        public SarfLesson GetSarfLesson(int lessonId)
        {
            return dal.GetSarfLesson(lessonId);
        }
        /// <summary>
        /// Takes one id and returns a single NahvLesson.
        /// </summary>
        public NahvLesson GetNahvLessons(int lessonId)
        {
            return dal.GetNahvLessons(lessonId);
        }
        public NahvLessonList GetAllNahvLessonsTitle()
        {
            return dal.GetAllNahvLessonsTitle();
        }

        public TajvidTraining GetTajvidLesson(int lessonId)
        {
            return dal.GetTajvidLesson(lessonId);
        }
        public TajvidTrainingList GetAllTajvidLessonsTitle()
        {
            return dal.GetAllTajvidLessonsTitle();
        }

        public TajvidVoiceTrainingList GetAllTajvidVoiceLessons()
        {
            return dal.GetAllTajvidVoiceLessons();
        }
    }
}
