using System.Collections.Generic;

namespace Quran.Data
{
    /// <summary>
    /// The words found by a search of <see cref="Quran.Api.Search"/>.
    /// </summary>
    public class SearchList : List<WordSubjectsSearch>
    {
        public SearchList()
        {
        }

        public SearchList(int capacity) : base(capacity) { }
    }
}
