/*
 * Plain holder for a poem's id, text and verse id. The full constructor sets all three, while the
 * parameterless one leaves them at 0, null and 0. Each property reads and writes its field
 * directly.
 */
namespace Quran.Data
{
    public class Poem
    {
        private int poemId;
        private string poemText;
        private int verseId;

        public Poem(int poemId, string poemText, int verseId)
        {
            this.poemId = poemId;
            this.poemText = poemText;
            this.verseId = verseId;
        }
        public Poem()
        { }
        public int PoemId
        {
            get { return poemId; }
            set { poemId = value; }
        }
        public int VerseId
        {
            get { return verseId; }
            set { verseId = value; }
        }
        public string PoemText
        {
            get { return poemText; }
            set { poemText = value; }
        }
    }
}
