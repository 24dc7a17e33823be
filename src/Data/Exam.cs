/*
 * Carries one lesson exam between ExamManager and its data layer. GetExam builds it with the
 * questions and the creation and expiry times, but with no answers and no status.
 * CorrectExamAnswers later fills in the user's answers, the counts and the pass result. Status and
 * Expires decide whether ExamManager reuses or accepts a stored exam.
 */
using System;

namespace Quran.Data
{
    /// <summary>
    /// Represents the exam of a lesson: its questions, the user's answers and the result.
    /// </summary>
    public class Exam
    {
        private int id;
        private int lessonId;
        private QuestionList questions;
        private AnswerList userAnswers;
        private DateTime created;
        private DateTime expires;
        private bool? status;
        private int? correctAnswersNo;
        private int? incorrectAnswersNo;
        private int? questionsNo;

        public Exam()
        {
        }

        /// <summary>
        /// Takes no counts: QuestionsNo, CorrectAnswersNo and IncorrectAnswersNo stay null unless
        /// they are set, and GetExam sets QuestionsNo right after construction.
        /// </summary>
        public Exam(int id, int lessonId, QuestionList questions, AnswerList userAnswers, DateTime created, DateTime expires, bool? status)
        {
            this.id = id;
            this.lessonId = lessonId;
            this.questions = questions;
            this.userAnswers = userAnswers;
            this.created = created;
            this.expires = expires;
            this.status = status;
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public int LessonId
        {
            get { return lessonId; }
            set { lessonId = value; }
        }

        /// <summary>
        /// Questions of the exam; their CorrectAnswers are the key sheet.
        /// </summary>
        public QuestionList Questions
        {
            get { return questions; }
            set { questions = value; }
        }

        public AnswerList UserAnswers
        {
            get { return userAnswers; }
            set { userAnswers = value; }
        }

        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }

        /// <summary>
        /// ExamManager reuses the exam only while this is later than now, and it rejects answers
        /// once this is earlier.
        /// </summary>
        public DateTime Expires
        {
            get { return expires; }
            set { expires = value; }
        }

        /// <summary>
        /// null: not answered yet, true: passed, false: failed.
        /// </summary>
        public bool? Status
        {
            get { return status; }
            set { status = value; }
        }

        public int? CorrectAnswersNo
        {
            get { return correctAnswersNo; }
            set { correctAnswersNo = value; }
        }

        /// <summary>
        /// CorrectExamAnswers derives Status from this value: at most two incorrect answers give
        /// true, so three give false.
        /// </summary>
        public int? IncorrectAnswersNo
        {
            get { return incorrectAnswersNo; }
            set { incorrectAnswersNo = value; }
        }

        public int? QuestionsNo
        {
            get { return questionsNo; }
            set { questionsNo = value; }
        }
    }
}
