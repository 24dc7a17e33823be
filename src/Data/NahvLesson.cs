/*
 * Holds a NahvLesson's id, title and text; NahvLessonList is a plain list of them.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class NahvLesson
    {
        private int nahvLessonId;
        private string title;
        private string text;

        public NahvLesson()
        {
        }

        public NahvLesson(int nahvLessonId, string title, string text)
        {
            this.nahvLessonId = nahvLessonId;
            this.title = title;
            this.text = text;
        }
        /// <summary>
        /// Leaves Text null, so a lesson built this way carries only its id and title until Text is
        /// set.
        /// </summary>
        public NahvLesson(int nahvLessonId, string title)
        {
            this.nahvLessonId = nahvLessonId;
            this.title = title;
        }

        public int NahvLessonId
        {
            get { return nahvLessonId; }
            set { nahvLessonId = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }

    public class NahvLessonList : List<NahvLesson>
    {
        public NahvLessonList()
            : base()
        {
        }

        /// <summary>
        /// Only presizes storage for capacity lessons; the list still starts empty.
        /// </summary>
        public NahvLessonList(int capacity)
            : base(capacity)
        {
        }
    }
}
