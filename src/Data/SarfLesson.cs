/*
 * Holds one sarf lesson's id, title and text in plain, settable fields.
 */
namespace Quran.Data
{
    public class SarfLesson
    {
        private int sarfLessonId;
        private string title;
        private string text;

        /// <summary>
        /// Leaves the id at 0 and the title and text null.
        /// </summary>
        public SarfLesson()
        {
        }

        public SarfLesson(int sarfLessonId, string title, string text)
        {
            this.sarfLessonId = sarfLessonId;
            this.title = title;
            this.text = text;
        }
        /// <summary>
        /// Leaves text null, so objects built this way carry only the id and title, as in
        /// title-only listings. Callers must handle a null Text.
        /// </summary>
        public SarfLesson(int sarfLessonId, string title)
        {
            this.sarfLessonId = sarfLessonId;
            this.title = title;
        }

        public int SarfLessonId
        {
            get { return sarfLessonId; }
            set { sarfLessonId = value; }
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
}
