/*
 * Holds one user's lesson record: ids, start time, an optional finish time, notes, and optional
 * final level and step values, all exposed as read-write properties.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using System;

namespace Quran.Data
{
    /// <summary>
    /// Class containing all the features of a Quran Lesson.
    /// </summary>
    public class Lesson
    {
        private int lessonId;
        private Guid userId;
        DateTime dateStarted;
        /// <summary>
        /// Nullable, so a lesson record can exist with no finish date; DateFinished then returns
        /// null.
        /// </summary>
        DateTime? dateFinished;
        string userNotes;
        /// <summary>
        /// finalLevel and finalStep are nullable ints and stay null until a value is assigned,
        /// unlike lessonId, which defaults to 0.
        /// </summary>
        Nullable<int> finalLevel;
        Nullable<int> finalStep;

        /// <summary>
        /// Leaves lessonId at 0, userId at Guid.Empty, dateStarted at DateTime.MinValue, and
        /// userNotes and every nullable field null.
        /// </summary>
        public Lesson()
        {
        }

        /// <summary>
        /// The UserId parameter feeds the field userId; the last argument goes to finalStep, which
        /// is read back only through FinalStepLenght.
        /// </summary>
        public Lesson(int lessonId, Guid UserId, DateTime dateStarted, Nullable<DateTime> dateFinished, string userNotes, Nullable<int> finalLevel, Nullable<int> finalStep)
        {
            this.userId = UserId;
            this.lessonId = lessonId;
            this.dateStarted = dateStarted;
            this.dateFinished = dateFinished;
            this.userNotes = userNotes;
            this.finalLevel = finalLevel;
            this.finalStep = finalStep;
        }
        public int LessonId
        {
            get
            {
                return this.lessonId;
            }
            set
            {
                lessonId = value;
            }
        }
        
        public Guid  UserId
        {
            get
            {
                return this.userId;
            }
            set
            {
                userId = value;
            }
        }
        public DateTime DateStarted
        {
            get
            {
                return this.dateStarted;
            }
            set
            {
                dateStarted = value;
            }
        }
        public Nullable<DateTime> DateFinished
        {
            get
            {
                return this.dateFinished;
            }
            set
            {
                dateFinished = value;
            }
        }
        public string UserNotes
        {
            get
            {
                return this.userNotes;
            }
            set
            {
                userNotes = value;
            }
        }
        public Nullable<int> FinalLevel
        {
            get
            {
                return this.finalLevel;
            }
            set
            {
                finalLevel = value;
            }
        }
        /// <summary>
        /// Exposes the finalStep field under the name FinalStepLenght, so code that reads or writes
        /// the step must use this property name.
        /// </summary>
        public Nullable<int> FinalStepLenght
        {
            get
            {
                return this.finalStep;
            }
            set
            {
                finalStep = value;
            }
        }
       
    }
}
