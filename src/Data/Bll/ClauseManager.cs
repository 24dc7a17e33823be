using System.Collections.Generic;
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
            List<int> sarfIds = new List<int>();
            foreach (Sarf s in sarfs)
                sarfIds.Add(s.SarfId);

            // clauses with a score, bigger scores first; clauses of equal scores stay in the order of the relations
            List<int> relClauses = new List<int>();
            List<int> relScores = new List<int>();
            foreach (KeyValuePair<int, List<int>> rel in clauseSarfRelations)
            {
                int score = 0;
                // Each relation entry found in the sarf list adds one, so the score is the number
                // of sarfs the clause shares with the list.
                foreach (int sarfId in rel.Value)
                {
                    if (sarfIds.Contains(sarfId))
                        score++;
                }

                if (score > 0)
                {
                    int i = relScores.Count;
                    // Walking left only past strictly lower scores keeps the lists sorted high to
                    // low and puts a new clause after earlier ones of equal score. With scores
                    // 3,2,2, a new 2 goes last and a new 3 goes to index 1.
                    while (i > 0 && relScores[i - 1] < score)
                        i--;
                    relScores.Insert(i, score);
                    relClauses.Insert(i, rel.Key);
                }
            }

            // just select the top ones, which are at most max number of them
            List<int> ids = new List<int>();
            // A max of zero or less gives an empty id list.
            for (int i = 0; i < relClauses.Count && i < max; i++)
                ids.Add(relClauses[i]);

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
