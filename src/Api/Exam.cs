using System;
using Quran.Data;
using Quran.Data.Bll;
using System.Web.UI;
using Quran.Security;

namespace Quran.Api
{
    /// <summary>
    /// Contains all the features needed to manage an Exam
    /// </summary>
    public class Exam : UserSpecificClassBase
    {
        ExamManager em;
        Guid UserId;
        string appPath;
        public Exam(string appPath)
        {
            this.appPath = appPath;
            UserId = UserSettings.Default.UserId;
            em = new ExamManager(UserSettings.Default.UserId, appPath);
        }

        /// <summary>
        /// Gets an exam for a specified lesson based on the passed in user id and lesson id
        /// </summary>
        /// <param name="lessonId">The lesson to get the exam for</param>
        /// <returns>a question list (consisting of sarf matching questions,clauses and verses) represented as QuestionList qlist</returns>
        public QuestionList GetExam(int lessonId)
        {
            return em.GetExam(lessonId);
        }

        /// <summary>
        /// corrects submitted answers
        /// </summary>
        /// <param name="lessonId">the lesson which we are correcting for</param>
        /// <param name="answerList">the answers list</param>
        public void CorrectAnswers(int lessonId, string answerList)
        {
            AnswerList ans;
            XmlFormatter.Deserialize<AnswerList>(answerList, out ans);
            em.CorrectExamAnswers(lessonId, ans);
        }

        /// <summary>
        /// Gets the lessons exams with all their details based on the passed in user id
        /// </summary>
        /// <param name="userId">User Unique Identifier Identifier</param>
        /// <returns>a list of lesson exams represented as ExamResultList (a list of ExamResult)</returns>
        public ExamResultList GetLessonExamsDetails(Guid userId)
        { 
          return em.GetLessonExamsDetails(userId);
        }

        /// <summary>
        /// gets the last lesson exam results for the passed in user
        /// </summary>
        /// <param name="uid">User Unique Identifier Identifier</param>
        /// <returns>an exam result list</returns>
        public Triplet ShowLastExamResult(Guid uid)
        { 
            return em.ShowLastExamResult(uid);
        }
    }
}
