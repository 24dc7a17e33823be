/*
 * A plain list of Nahv items; the capacity constructor only presizes storage.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class NahvList : List<Nahv>
    {
        public NahvList()
            : base()
        {
        }

        public NahvList(int capacity)
            : base(capacity)
        {
        }
    }
}
