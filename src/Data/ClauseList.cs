/*
 * Serializable list of Clause objects; the capacity constructor only presizes it.
 */
using System;
using System.Collections.Generic;

namespace Quran.Data
{
    [Serializable]
    public class ClauseList : List<Clause>
    {
        public ClauseList() : base() { }
        public ClauseList(int capacity) : base(capacity) { }
    }
}
