using System.Collections.Generic;

namespace Quran.Data
{
    public class VerseTranslationList : List<VerseTranlations>
    {
        public VerseTranslationList()
            : base()
        {
        }

        public VerseTranslationList(int capacity)
            : base(capacity)
        {
        }
    }
}
