/*
 * A List of TartilFile that passes both List constructors through and adds no behavior of its own.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class TartilFileList : List<TartilFile>
    {
        public TartilFileList()
            : base()
        {
        }

        public TartilFileList(int capacity)
            : base(capacity)
        {
        }
    }
}
