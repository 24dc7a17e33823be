using System;

namespace Quran.Data
{
    /// <summary>
    /// A chapter file recited by a ghari in tartil (slow recitation).
    /// </summary>
    public class TartilFile : ChapterFiles
    {
        public TartilFile()
        {
        }
        public TartilFile(int chapterId, Guid fileId, Ghari ghari, FileType type)
            : base(chapterId, fileId, ghari, type)
        {
        }
    }
}
