using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// A search hit: a word or verse found, with the verse it stands in.
    /// </summary>
    public class WordSubjectsSearch
    {
        private int id;
        private int verseId;
        private int subjectId;
        private string subjectName;
        private string verseText;
        private string verseInf;
        private string verseTranslation;
        private string word;
        private string wordType;
        private string wordGender;
        private string wordAdad;
        private List<int> positions;

        public WordSubjectsSearch()
        {
        }

        public WordSubjectsSearch(int verseId, string verseText, string verseInf, string verseTranslation, List<int> positions)
        {
            this.verseId = verseId;
            this.verseText = verseText;
            this.verseInf = verseInf;
            this.verseTranslation = verseTranslation;
            this.positions = positions;
        }

        public WordSubjectsSearch(int id, int verseId, int subjectId, string subjectName, string verseText, string verseInf,
            string word, string wordType, string wordGender, string wordAdad)
        {
            this.id = id;
            this.verseId = verseId;
            this.subjectId = subjectId;
            this.subjectName = subjectName;
            this.verseText = verseText;
            this.verseInf = verseInf;
            this.word = word;
            this.wordType = wordType;
            this.wordGender = wordGender;
            this.wordAdad = wordAdad;
        }

        /// <summary>
        /// Id of the word found.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int VerseId
        {
            get { return verseId; }
            set { verseId = value; }
        }

        public int SubjectId
        {
            get { return subjectId; }
            set { subjectId = value; }
        }

        public string SubjectName
        {
            get { return subjectName; }
            set { subjectName = value; }
        }

        public string VerseText
        {
            get { return verseText; }
            set { verseText = value; }
        }

        public string VerseInf
        {
            get { return verseInf; }
            set { verseInf = value; }
        }

        public string VerseTranslation
        {
            get { return verseTranslation; }
            set { verseTranslation = value; }
        }

        public string Word
        {
            get { return word; }
            set { word = value; }
        }

        public string WordType
        {
            get { return wordType; }
            set { wordType = value; }
        }

        public string WordGender
        {
            get { return wordGender; }
            set { wordGender = value; }
        }

        public string WordAdad
        {
            get { return wordAdad; }
            set { wordAdad = value; }
        }

        /// <summary>
        /// Positions (0-based) in the verse of the words that matched.
        /// </summary>
        public List<int> Positions
        {
            get { return positions; }
            set { positions = value; }
        }
    }
}
