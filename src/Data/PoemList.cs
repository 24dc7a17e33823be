/*
 * Typed List of Poem objects; the capacity constructor only presizes storage.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class PoemList : List<Poem>
    {
        public PoemList()
            : base()
        {
        }

        public PoemList(int capacity)
            : base(capacity)
        {
        }
    }
}
