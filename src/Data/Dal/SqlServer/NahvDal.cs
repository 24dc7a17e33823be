/*
 * Reads the nahv roles of words through two SQL Server stored procedures. Each call opens the
 * instance's single connection and closes it in a finally block.
 */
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
            // Only creates the connection; it is opened for each call.
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Nahv role of a word in a clause, or null when it has none.
        /// </summary>
        public Nahv GetNahvRoleForClauseWords(int clauseId, int wordId)
        {
            Nahv nahv = null;
            SqlCommand cmd = new SqlCommand("words_nahv_roles_getForClauseWord", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@clause_id", SqlDbType.Int).Value = new SqlInt32(clauseId);
            cmd.Parameters.Add("@word_id", SqlDbType.Int).Value = new SqlInt32(wordId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row replaces the previous result, so when several rows come back
                        // only the last one is kept. With no row the method returns null.
                        nahv = new Nahv((int)reader[0], (string)reader[1]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return nahv;
        }

        /// <summary>
        /// Nahv roles of a word: First is the nahv group id of the role, Second its description.
        /// </summary>
        public List<Pair> GetTabloidItemForWordNahvRoles(int wordNahvRolesId)
        {
            List<Pair> items = new List<Pair>();
            SqlCommand cmd = new SqlCommand("words_nahv_roles_getTabloidItems", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = new SqlInt32(wordNahvRolesId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Pair keeps both values as object, so First holds a boxed int and Second
                        // a string, and readers must cast them back, as in (int)pair.First. An
                        // unknown id gives an empty list.
                        items.Add(new Pair((int)reader[0], (string)reader[1]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return items;
        }
    }
}
