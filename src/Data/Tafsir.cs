/*
 * Holds one tafsir entry: its text and id, the id of the verse it belongs to, and its TafsirBook.
 * The full constructor takes the tafsir id before the text. The parameterless one leaves the text
 * and book null and both ids at 0.
 */
namespace Quran.Data
{
    public class Tafsir
    {
        private string text;
        private int tafsirId;
        private int verseId;
        private TafsirBook tafsirBook;


        public Tafsir(int tafsirId, string text, int verseId, TafsirBook tafsirBook)
        {
            this.text = text;
            this.tafsirId = tafsirId;
            this.verseId = verseId;
            this.tafsirBook = tafsirBook;
        }

        public Tafsir()
        { }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int TafsirID
        {
            get { return tafsirId; }
            set { tafsirId = value; }
        }

        public int VerseID
        {
            get { return verseId; }
            set { verseId = value; }
        }

        public TafsirBook Book
        {
            get { return tafsirBook; }
            set { tafsirBook = value; }
        }
    }
}
