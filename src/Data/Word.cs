/*
 * Holds one Quranic word: its text, meaning and meaning id, a parent Sarf, a nahv list, a nahv
 * role and a new-line flag, plus two separate ids. Eight constructors, one of them empty, each
 * fill a different subset of these fields. Any field a constructor skips keeps its default of 0,
 * false or null until it is set through the properties.
 */
namespace Quran.Data
{
    /// <summary>
    /// Represent A Quranic word with both meaning and nahven
    /// </summary>
    public class Word
    {
        /// <summary>
        /// Kept apart from wordId and exposed as Id; only the constructors that end in an int id
        /// parameter set it.
        /// </summary>
        private int id;
        private int wordId;
        private int meaningId;
        private string meaning;
        private string word;
        private Sarf sarf;
        private NahvList nahvList;
        private bool newLine;
        private string nahvRole;


        public Word()
        {
        }

        /// <summary>
        /// The only constructor that sets newLine; every other one leaves it false.
        /// </summary>
        public Word(int wordId, string meaning, string word, Sarf sarf, bool newLine,int id)
        {
            this.wordId = wordId;
            this.meaning = meaning;
            this.word = word;
            this.sarf = sarf;
            this.newLine = newLine;
            this.id = id;
        }


        public Word(int wordId, string meaning, string word, Sarf sarf,int id)
        {
            this.wordId = wordId;
            this.meaning = meaning;
            this.word = word;
            this.sarf = sarf;
            this.id = id;
        }

         /// <summary>
         /// Here meaningId sits third, between meaning and word, and this is the only constructor
         /// that sets both meaning and meaningId.
         /// </summary>
         public Word(int wordId, string meaning,int meaningId ,string word, Sarf sarf,int id)
        {
            this.wordId = wordId;
            this.meaning = meaning;
            this.word = word;
            this.sarf = sarf;
            this.id = id;
            this.meaningId = meaningId;
        }


        public Word(int wordId, string meaning, string word, Sarf sarf, NahvList nahvList)
        {
            this.wordId = wordId;
            this.meaning = meaning;
            this.word = word;
            this.sarf = sarf;
            this.nahvList = nahvList;
        }
        
        /// <summary>
        /// Takes the word text second, not a meaning, and leaves meaning and sarf null.
        /// </summary>
        public Word(int wordId,string word,NahvList nahvList)
        {
            this.wordId = wordId;            
            this.word = word;
            this.nahvList = nahvList;
        }

        public Word(int wordId,string meaning,string word)
        {
            this.wordId = wordId;
            this.meaning = meaning;
            this.word = word;           
        }

        /// <summary>
        /// Here the second argument is the word text and the third the nahv role, unlike the other
        /// string pairs where meaning comes first; this constructor sets no sarf and no meaning.
        /// </summary>
        public Word(int wordId, string word, string nahvRole,int meaningId)
        {
            this.wordId = wordId;
            this.nahvRole = nahvRole;
            this.word = word;
            this.meaningId = meaningId;
        }
     
        /// <summary>
        /// Word Id 
        /// </summary>
        public int WordID
        {
            get { return wordId; }
            set { wordId = value; }
        }

        /// <summary>
        /// Meaning of Arabic word 
        /// </summary>
        public string Meaning
        {
            get { return meaning; }
            set { meaning = value; }
        }

        /// <summary>
        /// Arabic Quranic Text
        /// </summary>
        public string WordText
        {
            get { return word; }
            set { word = value; }
        }

        /// <summary>
        /// Describes Quranic sarf infomation
        /// </summary>
        public Sarf ParentSarf
        {
            // Constructors without a Sarf parameter leave this null, yet
            // VerseManager.GetPageWithWords reads ParentSarf.Score on every word it gets, so those
            // words must carry a sarf.
            get { return sarf; }
            set { sarf = value; }
        }

        public NahvList NahveList
        {
            get { return nahvList; }
            set { nahvList = value; }
        }

        /// <summary>
        /// If true, text is represented on new line
        /// </summary>
        public bool NewLine
        {
            get { return newLine; }
            set { newLine = value; }
        }

        /// <summary>
        /// NahvRole : is tag which exists in nahv_description column of nahv table
        /// </summary>
        public string NahvRole
        {
            get { return nahvRole; }
            set { nahvRole = value; }
        }

        /// <summary>
        /// Meaning Id: from table meanings
        /// </summary>
        public int MeaningId
        {
            get { return meaningId; }
            set { meaningId = value; }
        }

        /// <summary>
        /// Sarf Id
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
