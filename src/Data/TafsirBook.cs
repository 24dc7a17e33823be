/*
 * Holds a tafsir book's id, author and name as settable properties.
 */
namespace Quran.Data
{
    public class TafsirBook
    {
        private int bookId;
        private string author;
        private string name;

        /// <summary>
        /// Leaves bookId at 0 and author and name null until they are set.
        /// </summary>
        public TafsirBook()
        {
        }

        public TafsirBook(int bookId, string author, string name)
        {
            this.bookId = bookId;
            this.author = author;
            this.name = name;
        }

        public int BookId
        {
            get { return bookId; }
            set { bookId = value; }
        }

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
