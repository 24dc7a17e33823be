using System;
using System.Collections.Generic;

namespace Quran.Data
{    
    /// <summary>
    /// stores a list of Multiple Pairs
    /// </summary>
    [Serializable]
    public class MyPairList : List<MyPair<object, object>>
    {
        /// <summary>
        /// Only the two List constructors are added, so all behaviour is that of List.
        /// </summary>
        public MyPairList() : base() { }
        public MyPairList(int capacity) : base(capacity) { }
    }
    
}
