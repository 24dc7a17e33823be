using System;
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
   public class LearningProfileManager
    {
        LearningProfileDal dal;

        /// <summary>
        /// Creates an instance of Dal.SQLServer.LearningProfileDal.
        /// </summary>
        public LearningProfileManager()
        {
            this.dal = new LearningProfileDal();
        }

        /// <summary>
        /// Returns UserLearningProfile object corresponding to userId.
        /// </summary>
        /// <param name="userId">User ID to get the profile for.</param>
        /// <returns>UserLearningProfile object.</returns>
        public LearningProfile Get(Guid UserId) { return dal.Get(UserId); }

        /// <summary>
        /// checks if userId owns the lesson
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <param name="lessonId">User Lesson Identifier</param>
        /// <returns></returns>
        public bool UserOwnsLesson(Guid userId, int lessonId) { return dal.UserOwnsLesson(userId, lessonId); }

       /// <summary>
       /// checks if userId owns the exam
       /// </summary>
       /// <param name="userId">User Unique Identifier</param>
       /// <param name="examId">User Exam Identifier</param>
       /// <returns></returns>
        public bool UserOwnsExam(Guid userId, int examId) { return dal.UserOwnsExam(userId, examId); }

        /// <summary>
        /// Gets the user's last level from the User's instructional path
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns></returns>
        public int GetUserLastLevel(Guid userId) { return dal.GetUserLastLevel(userId); }
    }
}
