using Quran.Data.Dal.SqlServer;


namespace Quran.Data.Bll
{
    public class TafsirManager
    {
        /// <summary>
        /// One DAL per manager, reused by both lookups.
        /// </summary>
        TafsirDal dal;

        /// <summary>
        /// Creates an instance of Dal.SQLServer.TafsirDal.
        /// </summary>
        public TafsirManager()
        {
            this.dal = new TafsirDal();
        }


        /// <summary>
        /// returns a tafsir from the passed in book name which contains the passed in verse
        /// </summary>
        /// <param name="verseId">Verse Unique Identifier</param>
        /// <param name="bookId">The Id representing the tafsir book </param>
        /// <returns>a tafsir object</returns>
        public Tafsir GetFromBook(int verseId,int bookId)
        {
            // What happens when the book has no tafsir for the verse is decided entirely by the
            // DAL.
            return dal.GetFromBook(verseId,bookId);
        }

        /// <summary>
        /// gets all the tafsirs from the different books for the passed in verse
        /// </summary>
        /// <param name="verseId">Verse Unique identifier</param>
        /// <returns>a list of tafsirs</returns>
        public TafsirList GetAllForVerse(int verseId)
        {
            return dal.GetAllForVerse(verseId);
        }

    }
}
