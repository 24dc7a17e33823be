using System.Collections.Generic;

namespace Quran.Data
{
    public class SarfLessonList : List<SarfLesson>
    {
        public SarfLessonList()
            : base()
        {
        }

        public SarfLessonList(int capacity)
            : base(capacity)
        {
        }
    }
}
