/*
 * Runs a search through a fresh SearchManager, forwarding the search string and its type, gender,
 * adad and subject filters unchanged.
 */
using System;
using Quran.Data.Bll;
using Quran.Data;

namespace Quran.Api
{
    public class Search
    {
        public static SearchList SearchRequest(String paramList, Int32 searchType,Int32 type, Int32 gender,
            Int32 adad, Int32 subjectId) {
            return new SearchManager().SearchRequest(paramList,searchType,type,gender,adad,subjectId);
        }
    }
}
