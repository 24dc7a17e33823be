/*
 * Describes recorded chapter files: each ChapterFiles ties a chapter number to one file's Guid,
 * its ghari and its FileType, and ChapterFileList collects them.
 */
using System;
using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// An audio or video file of a whole chapter recited by a ghari.
    /// </summary>
    public class ChapterFiles
    {
        private int chapterId;
        /// <summary>
        /// The class keeps no rule tying this id to ChapterId, Ghari or Type, so any combination
        /// can be set.
        /// </summary>
        private Guid fileId;
        private Ghari ghari;
        private FileType type;

        public ChapterFiles()
        {
        }
        public ChapterFiles(int chapterId, Guid fileId, Ghari ghari, FileType type)
        {
            this.chapterId = chapterId;
            this.fileId = fileId;
            this.ghari = ghari;
            this.type = type;
        }
        public int ChapterId
        {
            get { return chapterId; }
            set { chapterId = value; }
        }
        public Guid FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
        public Ghari Ghari
        {
            get { return ghari; }
            set { ghari = value; }
        }
        public FileType Type
        {
            get { return type; }
            set { type = value; }
        }
    }

    /// <summary>
    /// stores a list of ChapterFiles
    /// </summary>
    public class ChapterFileList : List<ChapterFiles>
    {
        public ChapterFileList()
            : base()
        { }
        /// <summary>
        /// Only presizes the list's storage for capacity items; Count still starts at zero.
        /// </summary>
        public ChapterFileList(int capacity)
            : base(capacity)
        { }
    }
}
