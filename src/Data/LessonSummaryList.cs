/*
 * Gives List<LessonSummary> its own type name and adds only constructors.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class LessonSummaryList : List<LessonSummary>
    {
        public LessonSummaryList()
        {
        }

        /// <summary>
        /// Presizes the list's storage; Count still starts at 0.
        /// </summary>
        public LessonSummaryList(int capacity) : base(capacity) { }
    }
}
