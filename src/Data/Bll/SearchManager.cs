using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Searches the words of the Quran in the database.
    /// </summary>
    public class SearchManager
    {
        SearchDal dal;

        public SearchManager()
        {
            // Each manager owns its own SearchDal.
            dal = new SearchDal();
        }

        /// <summary>
        /// Finds the words of the Quran that match one of the words of paramList.
        /// </summary>
        /// <param name="paramList">The words to search for, separated by spaces.</param>
        /// <param name="searchType">0: match the words themselves, 1: their roots, 2: their meanings.</param>
        /// <param name="type">0: any, 1: اسم, 2: فعل, 3: حرف.</param>
        /// <param name="gender">0: any, 1: مذکر, 2: مونث.</param>
        /// <param name="adad">0: any, 1: مفرد, 2: مثنی, 3: جمع.</param>
        /// <param name="subjectId">0: any, otherwise only words of the verses of that subject.</param>
        public SearchList SearchRequest(string paramList, int searchType, int type, int gender, int adad, int subjectId)
        {
            // The arguments are passed on unchanged; a filter of 0 leaves that property
            // unrestricted.
            return dal.SearchWords(paramList, searchType, type, gender, adad, subjectId);
        }
    }
}
