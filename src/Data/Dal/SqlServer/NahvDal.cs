using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.UI;

namespace Quran.Data.Dal.SqlServer
{
    public class NahvDal
    {
        private SqlConnection connection;

        public NahvDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Nahv role of a word in a clause, or null when it has none.
        /// </summary>
        public Nahv GetNahvRoleForClauseWords(int clauseId, int wordId)
        {
            Nahv nahv = null;
            SqlCommand cmd = DalHelper.StoredProcedure("words_nahv_roles_getForClauseWord", connection, "@clause_id", clauseId);
            cmd.Parameters.Add("@word_id", SqlDbType.Int).Value = new SqlInt32(wordId);
            DalHelper.Read(cmd, reader => nahv = new Nahv((int)reader[0], (string)reader[1]));
            return nahv;
        }

        /// <summary>
        /// Nahv roles of a word: First is the nahv group id of the role, Second its description.
        /// </summary>
        public List<Pair> GetTabloidItemForWordNahvRoles(int wordNahvRolesId)
        {
            List<Pair> items = new List<Pair>();
            DalHelper.Read(DalHelper.StoredProcedure("words_nahv_roles_getTabloidItems", connection, "@id", wordNahvRolesId),
                reader => items.Add(new Pair((int)reader[0], (string)reader[1])));
            return items;
        }
    }
}
