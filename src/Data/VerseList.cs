using System.Collections.Generic;

namespace Quran.Data
{
    public class VerseList : List<Verse>
    {
        public VerseList()
            : base()
        {
        }

        public VerseList(int capacity)
            : base(capacity)
        {
        }
    }
}
