/*
 * Holds one lesson's exam summary: the exam and lesson ids plus nullable counts and levels, where
 * null means no value was supplied. The seven-argument constructor sets everything except Score
 * and UnsuccessfullyExams, which stay null until their setters are used. The parameterless
 * constructor leaves the ids at 0 and every nullable field at null.
 */
using System;

namespace Quran.Data
{
    public class LessonSummary
    {
        Int32 examId;
        Int32 lessonId;
        private Nullable<int> finalLevel;
        private Nullable<int> finalStepLenght;
        private Nullable<int> score;
        private Nullable<int> unsuccessfullyExams;
        private Nullable<int> lastExamErrors;
        private Nullable<int> lastExamCorrects;
        private Nullable<int> lastExamQuestions;
        private QuestionList questions;
        private AnswerList answers;
        /// <summary>
        /// The parameter order puts lastExamErrors before lastExamCorrects, so positional callers
        /// pass errors, then corrects. For example, (7, 3, 2, 5, 4, 6, 10) gives 4 errors and 6
        /// correct answers out of 10 questions.
        /// </summary>
        public LessonSummary(Int32 examId, 
                    Int32 lessonId,
                    Nullable<int> finalLevel,
                    Nullable<int> finalStepLenght, 
                    Nullable<int> lastExamErrors,
                    Nullable<int> lastExamCorrects, 
                    Nullable<int> lastExamQuestions)
        {
            this.examId = examId;
            this.lessonId = lessonId;
            this.finalLevel = finalLevel;
            this.finalStepLenght = finalStepLenght;
            this.lastExamCorrects = lastExamCorrects;
            this.lastExamErrors = lastExamErrors;
            this.lastExamQuestions = lastExamQuestions;
        }

        public LessonSummary() { }
        #region Properties
        public Int32 ExamId {
            get { return examId; }
            set { examId = value; }
        }
        public Int32 LessonId {
            get { return lessonId; }
            set { lessonId = value; }
        }
        public Nullable<int> LastExamQuestions {
            get { return lastExamQuestions; }
            set { lastExamQuestions = value; }
        }
        public Nullable<int> LastExamCorrects {
            get { return lastExamCorrects; }
            set { lastExamCorrects = value; }
        }
        public Nullable<int> LastExamErrors {
            get { return lastExamErrors; }
            set { lastExamErrors = value; }
        }
        /// <summary>
        /// UnsuccessfullyExams and Score are filled only through their setters.
        /// </summary>
        public Nullable<int> UnsuccessfullyExams {
            get { return unsuccessfullyExams; }
            set { unsuccessfullyExams = value; }
        }
        public Nullable<int> Score {
            get { return score; }
            set { score = value; }
        }
        public Nullable<int> FinalStepLenght {
            get { return finalStepLenght; }
            set { finalStepLenght = value; }
        }
        /// <summary>
        /// FinalLevel and FinalStepLenght come straight from the constructor arguments and are not
        /// derived from the exam counts.
        /// </summary>
        public Nullable<int> FinalLevel {
            get { return finalLevel; }
            set { finalLevel = value; }
        }
        #endregion
    }
}
