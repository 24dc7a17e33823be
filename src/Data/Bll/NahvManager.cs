/*
 * Passes nahv-role lookups straight through to a SQL Server data-access object that is created
 * once per manager instance.
 */
using System.Collections.Generic;

namespace Quran.Data.Bll
{
    public class NahvManager
    {
        private Dal.SqlServer.NahvDal dal;
        public NahvManager()
        {
            dal = new Dal.SqlServer.NahvDal();
        }
        public Nahv GetNahvRoleForClauseWords(int clauseId, int wordId)
        {
            return dal.GetNahvRoleForClauseWords(clauseId, wordId);
        }
        /// <summary>
        /// The pairs are System.Web.UI.Pair objects, handed back exactly as the data-access layer
        /// builds them.
        /// </summary>
        public List<System.Web.UI.Pair> GetTabloidItemForWordNahvRoles(int wordNahvRolesId)
        {
            return dal.GetTabloidItemForWordNahvRoles(wordNahvRolesId);
        }
    }
}
