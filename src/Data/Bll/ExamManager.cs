using System;
using System.Web.UI;
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Builds the exams of the lessons and corrects them.
    /// </summary>
    public class ExamManager
    {
        private const int MAX_INCORR_ANSWERS = 2;
        private const int CLAUSE_Q_COUNT = 4;
        private const int CLAUSE_Q_PER_PERCENT = 50;
        private const int SARF_ROLE_Q_COUNT = 3;

        private ExamDal dal;
        private Guid userId;
        private string appPath;

        public ExamManager(Guid UserId, string appPath)
        {
            dal = new ExamDal();
            userId = UserId;
            this.appPath = appPath;
        }

        /// <summary>
        /// Returns the questions of the lesson's exam: those of the last exam if it is for this lesson, not answered and not expired,
        /// otherwise those of a new exam, valid for Settings.ExamValidityHours.
        /// The exam asks the meanings of the lesson's sarfs, the meanings of clauses related to them and the sarf roles of the lesson's words.
        /// </summary>
        public QuestionList GetExam(int lessonId)
        {
            LessonManager lm = new LessonManager(userId);
            SarfList sarfs = lm.GetLessonSarfs(lessonId, false);

            Exam last = dal.GetLast(userId);
            if (last != null && last.LessonId == lessonId && last.Status == null && last.Expires > DateTime.Now)
                return last.Questions;

            TestManager tm = new TestManager(userId, appPath);
            QuestionList questions = new QuestionList();
            questions.CorrectAnswers = new AnswerList(questions.TestId);
            Append(questions, tm.GetFourChoiceQuestionsForSarfs(sarfs, sarfs.Count, sarfs.Count / 2));
            Append(questions, tm.GetFourChoiceClauseQuestionsForSarfs(sarfs, CLAUSE_Q_COUNT, CLAUSE_Q_PER_PERCENT));
            SarfRoleList roles = lm.GetLessonSarfRoles(lessonId);
            Append(questions, tm.GetFourChoiceQuestionsForSarfRolesType1(roles, Math.Min(SARF_ROLE_Q_COUNT, roles.Count)));

            Exam exam = new Exam(0, lessonId, questions, null, DateTime.Now, DateTime.Now.AddHours(Settings.ExamValidityHours), null);
            exam.QuestionsNo = questions.Count;
            if (dal.Create(userId, exam) == 0)
                throw new Exception("Failed to create exam for an unknown reason.");
            return questions;
        }

        /// <summary>
        /// Corrects the answers to the lesson's exam and stores them with the result:
        /// the exam is passed with at most MAX_INCORR_ANSWERS incorrect answers.
        /// </summary>
        public void CorrectExamAnswers(int lessonId, AnswerList answers)
        {
            Exam exam = dal.GetLast(userId);
            if (exam == null || exam.LessonId != lessonId || exam.Status != null)
                throw new InvalidRequestException("There is no unanswered exam for the lesson.");
            if (exam.Expires < DateTime.Now)
                throw new InvalidRequestException("The exam has expired.");

            exam.UserAnswers = answers;
            exam.QuestionsNo = exam.Questions.Count;
            exam.CorrectAnswersNo = AnswerList.CorrectAnswers(answers, exam.Questions.CorrectAnswers);
            exam.IncorrectAnswersNo = AnswerList.IncorrectAnswers(answers, exam.Questions.CorrectAnswers);
            exam.Status = exam.IncorrectAnswersNo <= MAX_INCORR_ANSWERS;
            if (dal.Update(userId, exam) == 0)
                throw new Exception("Failed to save exam answers for an unknown reason.");
        }

        public ExamResultList GetLessonExamsDetails(Guid userId)
        {
            return dal.GetLessonExamsDetails(userId);
        }

        public Triplet ShowLastExamResult(Guid userId)
        {
            return dal.ShowLastExamResult(userId);
        }

        private static void Append(QuestionList exam, QuestionList questions)
        {
            exam.AddRange(questions);
            exam.CorrectAnswers.AddRange(questions.CorrectAnswers);
        }
    }
}
