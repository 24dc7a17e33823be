/*
 * A List of Ghari, with a constructor that presets capacity.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class GhariList : List<Ghari>
    {
        public GhariList()
        {
        }

        public GhariList(int capacity)
            : base(capacity)
        {
        }
    }
}
