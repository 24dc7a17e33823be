/*
 * Runs the words_search stored procedure with one text filter and five integer filters, and turns
 * each row it returns into a WordSubjectsSearch. The connection is created once per instance and
 * is opened and closed around the single query, so calls on one instance must not overlap.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    public class SearchDal
    {
        private SqlConnection connection;

        public SearchDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Words of the Quran that match one of the space-separated words of paramList.
        /// </summary>
        public SearchList SearchWords(string paramList, int searchType, int type, int gender, int adad, int subjectId)
        {
            SqlCommand cmd = new SqlCommand("words_search", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@words", SqlDbType.NVarChar).Value = new SqlString(paramList);
            cmd.Parameters.Add("@search_type", SqlDbType.Int).Value = new SqlInt32(searchType);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32(type);
            cmd.Parameters.Add("@gender", SqlDbType.Int).Value = new SqlInt32(gender);
            cmd.Parameters.Add("@adad", SqlDbType.Int).Value = new SqlInt32(adad);
            cmd.Parameters.Add("@subject_id", SqlDbType.Int).Value = new SqlInt32(subjectId);

            SearchList results = new SearchList();
            try
            {
                // Open sits inside the try, so a failed Open still reaches the finally, and Close
                // on a connection that never opened does nothing.
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns 0 to 2 are cast to int and columns 3 to 9 to string, in that
                        // order; a NULL in any of them makes its cast throw, and the finally still
                        // closes the connection.
                        results.Add(new WordSubjectsSearch((int)reader[0], (int)reader[1], (int)reader[2], (string)reader[3],
                            (string)reader[4], (string)reader[5], (string)reader[6], (string)reader[7], (string)reader[8], (string)reader[9]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return results;
        }
    }
}
