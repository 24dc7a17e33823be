/*
 * Holds one verse: ids, page and joze placement, text, an info string, a translation, the chapter
 * name and optionally its words. Each constructor fills a different subset of these fields, and
 * whatever it leaves out stays 0 or null. Callers should therefore know which constructor built an
 * instance before relying on a property. The file also defines TajvidTrainingList.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class Verse
    {
        private int verseId;
        private int chapterId;
        private int page;
        private int joze;
        private int roku;
        private int loc;
        private int verseNumber;
        private WordList words;
        private string verseText;
        private string verseInf;
        private string verseTranslation;
        private string chapterName;

        public Verse()
        { }

        public Verse(int verseId, string verseText)
        {
            this.verseId = verseId;
            this.verseText = verseText;
        }

        /// <summary>
        /// Takes the info string before the text, so a call with text second swaps the two.
        /// </summary>
        public Verse(int verseId, string verseInf, string verseText)
        {
            this.verseId = verseId;
            this.verseText = verseText;
            this.verseInf = verseInf;
        }
        
        /// <summary>
        /// Sets no verse id, so VerseId stays 0; info comes first, then text and translation.
        /// </summary>
        public Verse(string verseInf, string verseText, string verseTranslation)
        {
            this.verseTranslation = verseTranslation;
            this.verseText = verseText;
            this.verseInf = verseInf;
        }

        /// <summary>
        /// Text precedes info and translation here. Words, loc, verseNumber, roku and chapter name
        /// stay unset.
        /// </summary>
        public Verse(int verseId, int chapterId, int page, int joze, string verseText, string verseInf, string verseTranslation)
        {
            this.verseId = verseId;
            this.chapterId = chapterId;
            this.page = page;
            this.joze = joze;
            this.verseText = verseText;
            this.verseTranslation = verseTranslation;
            this.verseInf = verseInf;
        }

        /// <summary>
        /// Takes words instead of a translation, with the info string last.
        /// </summary>
        public Verse(int verseId, int chapterId, int page, int joze, string verseText, WordList words, string verseInf)
        {
            this.verseId = verseId;
            this.chapterId = chapterId;
            this.page = page;
            this.joze = joze;
            this.verseText = verseText;
            this.words = words;
            this.verseInf = verseInf;
        }

        /// <summary>
        /// The only constructor that sets Loc and VerseNumber; verseInf stays null.
        /// </summary>
        public Verse(int verseId, int chapterId, int page, int joze, string verseText, WordList words, int loc, int verseNumber, string verseTranslation)
        {
            this.verseId = verseId;
            this.chapterId = chapterId;
            this.page = page;
            this.joze = joze;
            this.verseText = verseText;
            this.words = words;
            this.loc = loc;
            this.verseNumber = verseNumber;
            this.verseTranslation = verseTranslation;
        }
        
        public int VerseId
        {
            get { return verseId;}
            set { verseId=value;}
        }
        
        public int Page
        {
            get { return page;}
            set { page=value;}
        }
     
        public int Joze
        {
            get { return joze;}
            set { joze=value;}
        }

        /// <summary>
        /// No constructor sets roku, so this property is the only way to give it a value.
        /// </summary>
        public int Roku
        {
            get { return roku;}
            set { roku=value;}
        }
        
        public WordList Words
        {
            get { return words;}
            set { words=value;}
        }
        
        public string Text
        {
            get { return verseText;}
            set { verseText=value;}
        }

        public int ChapterId
        {
            get { return chapterId; }
            set {chapterId = value; }
        }

        public int Loc
        {
            get { return loc; }
            set { loc = value; }
        }

        public int VerseNumber
        {
            get { return verseNumber; }
            set { verseNumber = value; }
        }

        public string VerseTranslation
        {
            get { return verseTranslation ; }
            set { verseTranslation = value; }
        }

        /// <summary>
        /// Set only through this property; no constructor takes a chapter name.
        /// </summary>
        public string ChapterName
        {
            get { return chapterName; }
            set { chapterName = value; }
        }

        public string VerseInf
        {
            get { return verseInf; }
            set { verseInf = value; }
        }
    }

    /// <summary>
    /// Typed list of TajvidTraining entries, with an optional initial capacity.
    /// </summary>
    public class TajvidTrainingList : List<TajvidTraining>
    {
        public TajvidTrainingList()
            : base()
        {
        }

        public TajvidTrainingList(int capacity)
            : base(capacity)
        {
        }
    }
}
