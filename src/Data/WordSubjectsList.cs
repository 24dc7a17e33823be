/*
 * Gives List<WordSubjectsSearch> its own type name and adds only constructors.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class WordSubjectsList: List<WordSubjectsSearch>
    {
        public WordSubjectsList()
        {
        }

        public WordSubjectsList(int capacity) : base(capacity) { }
    }
}
