/*
 * Holds one sura's identity, kind and verse count and, when read for a page, its verses and
 * whether it starts on that page. The constructors fill different sets of fields and leave the
 * rest at their defaults, so which properties carry data depends on how the object was built.
 * Every property can also be set afterwards.
 */
namespace Quran.Data
{
    /// <summary>
    /// Represents a chapter (sura) of the Quran with the verses read for it.
    /// </summary>
    public class Chapter
    {
        private int chapterId;
        private string name;
        private ChapterType type;
        private VerseList verses;
        private int versesCount;
        private string startsOnPage;

        public Chapter()
        {
        }

        /// <summary>
        /// Leaves Type at the enum's default value, VersesCount at 0 and StartsOnPage null.
        /// </summary>
        public Chapter(int chapterId, string name, VerseList verses)
        {
            this.chapterId = chapterId;
            this.name = name;
            this.verses = verses;
        }

        public Chapter(int chapterId, string name, VerseList verses, int versesCount)
        {
            this.chapterId = chapterId;
            this.name = name;
            this.verses = verses;
            this.versesCount = versesCount;
        }

        /// <summary>
        /// Builds a chapter without verses: Verses stays null here, so code that loops over it must
        /// only get chapters made with a verse list.
        /// </summary>
        public Chapter(int chapterId, string name, ChapterType type, int versesCount)
        {
            this.chapterId = chapterId;
            this.name = name;
            this.type = type;
            this.versesCount = versesCount;
        }

        public Chapter(int chapterId, string name, ChapterType type, VerseList verses, int versesCount, string startsOnPage)
        {
            this.chapterId = chapterId;
            this.name = name;
            this.type = type;
            this.verses = verses;
            this.versesCount = versesCount;
            this.startsOnPage = startsOnPage;
        }

        public int ChapterId
        {
            get { return chapterId; }
            set { chapterId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Maki or Madani.
        /// </summary>
        public ChapterType Type
        {
            get { return type; }
            set { type = value; }
        }

        public VerseList Verses
        {
            get { return verses; }
            set { verses = value; }
        }

        /// <summary>
        /// Number of verses of the chapter.
        /// </summary>
        public int VersesCount
        {
            // Stored separately from Verses and never derived from it, so the two can differ, for
            // example when Verses holds only the verses read for one page.
            get { return versesCount; }
            set { versesCount = value; }
        }

        /// <summary>
        /// "True" when the chapter begins on the page that was read, otherwise "False".
        /// </summary>
        public string StartsOnPage
        {
            get { return startsOnPage; }
            set { startsOnPage = value; }
        }
    }
}
