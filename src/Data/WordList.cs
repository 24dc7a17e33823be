using System.Collections.Generic;

namespace Quran.Data
{
    public class WordList : List<Word>
    {
        public WordList()
            : base()
        {
        }

        public WordList(int capacity)
            : base(capacity)
        {
        }
    }
}
