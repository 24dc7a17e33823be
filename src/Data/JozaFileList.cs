using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// stores a list of JozaFiles
    /// </summary>
    public class JozaFileList : List<JozaFiles>
    {

        public JozaFileList()
            : base()
        { }
        public JozaFileList(int capacity)
            : base(capacity)
        { }

    }
}
