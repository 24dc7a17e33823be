using Quran.Data;
using Quran.Data.AdvanceSearch;
using Quran.Security;

namespace Quran.Api
{
    /// <summary>
    /// Manages advance searches.
    /// </summary>
    public class AdvancedSearch
    {
        /// <summary>
        /// The path is handed unchanged to the search managers on every call, so changing it after
        /// construction affects later searches.
        /// </summary>
        private string m_AppPath;
        public string AppPath {
            get { return m_AppPath; }
            set { m_AppPath = value; }
        }
        #region Constructors
        public AdvancedSearch(string appPath)
        {
            this.AppPath = appPath;
        }
        #endregion
        /// <summary>
        /// A request for searching a word.
        /// This function decides how to search for a word . 
        /// </summary>
        /// <returns>a <see cref="Quran.Data.WordSubjectsList"/> containing word as key and a list of subjects as values.</returns>
        public WordSubjectsList SearchRequest(string	 searchString)
        {
           // A new manager is created on each call, so no search state carries over between
           // requests.
           return new AdvanceSearchManager().searchRequest(searchString,AppPath);
        }

        /// <summary>
        /// A request for searching a word. This is a primary search. When the user has decided to search a word he that the application
        /// will give him the primary search based on his selection.
        /// </summary>
        /// <returns>a <see cref="Quran.Data.WordSubjectsList"/> containing word as key and a list of subjects as values.</returns>
        public WordSubjectsList PrimarySearchRequest(string searchString, int subjectId, int gender, int type, int adad)
        {
            // The flag passed as true is fixed for every primary search made through this class.
            return new SearchManager().PrimarySearchRequest(searchString, subjectId, gender, type, adad, true, AppPath);
        }

        /// <summary>
        /// This function returns the list of subjects which of words that the searchString matches.
        /// This is used for auto complete when the user types a subject name. the application gives 
        /// him a list of subjects with less or more match to what the user has typed.
        /// </summary>
        /// <returns>a <see cref="Quran.Data.SubjectList"/> containing subject names and ids .</returns>
        public SubjectList SubjectAutoComplete(string subject)
        {
            // Autocomplete also builds a fresh manager on each call and passes AppPath as it
            // stands.
            return new SearchManager().SubjectAutoComplete(subject, AppPath);
        }
    }
}
