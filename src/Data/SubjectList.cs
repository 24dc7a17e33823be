/*
 * Typed List of Subject objects; the capacity constructor presizes storage and the list starts
 * empty.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class SubjectList : List<Subject>
    {
        public SubjectList()
            : base()
        {
        }

        public SubjectList(int capacity)
            : base(capacity)
        {
        }
    }
}
