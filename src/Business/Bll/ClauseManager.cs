using System.Collections.Generic;
using System.Linq;
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Manages the clauses used in lessons and tests.
    /// </summary>
    public class ClauseManager
    {
        ClauseDal dal;

        public ClauseManager()
        {
            dal = new ClauseDal();
        }

        /// <summary>
        /// Returns relative clauses for several sarfs.
        /// </summary>
        /// <param name="sarfs">Sarf list</param>
        /// <param name="max">The maximum number of clauses that should be returned. If there are more than max relative clauses available,
        /// then only clauses with bigger scores will be returned.
        /// (number of relationships with the sarfs in the sarf list is considered as score) </param>
        /// <returns>List of relative clauses.</returns>
        public ClauseList GetRelativeClausesForSarfs(SarfList sarfs, int max)
        {
            Dictionary<int, List<int>> clauseSarfRelations = CacheManager.GetClauseSarfRelations();
            List<int> sarfIds = sarfs.Select(s => s.SarfId).ToList();

            List<int> ids = clauseSarfRelations
                .Select(rel => new KeyValuePair<int, int>(rel.Key, rel.Value.Count(sarfIds.Contains)))
                .Where(clauseScore => clauseScore.Value > 0)
                .OrderByDescending(clauseScore => clauseScore.Value)
                .Take(max)
                .Select(clauseScore => clauseScore.Key)
                .ToList();

            return dal.GetClauseListByIdList(ids);
        }

        public ClauseList GetRandomClauseList(int count)
        {
            return dal.GetRandomClauseList(count);
        }

        public ClauseList GetClauseWithWordsAndNahvs(int lessonId)
        {
            return dal.GetClauseWithWordsAndNahvs(lessonId);
        }
    }
}
