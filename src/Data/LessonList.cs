/*
 * Typed list of Lesson with default and capacity constructors.
 */
using System.Collections.Generic;



namespace Quran.Data
{
    public class LessonList : List<Lesson>
    {
        public LessonList():base()
        { 
        }
        public LessonList(int capacity):base(capacity)
        {
        }
    }
}
