/*
 * Loads two relation tables from SQL Server and groups their rows into dictionaries that map one
 * id to a list of related ids. Each call gets a new connection from SqlConnectionFactory, fills a
 * DataTable through a SqlDataAdapter and closes the connection. It then builds a fresh dictionary
 * from the rows. Nothing is kept between calls, so every call goes back to the database.
 */
using System.Web.Caching;
using System.Collections.Generic;

namespace Quran.Data
{
    public static class CacheManager
    {
        const string CLAUSE_SARF_RELS = "D76BF312-E870-4135-856C-1F9236125D1F";
        const string CLAUSE_VERSE_RELS = "F989832B-27FA-4cd6-B4F4-FF4E493F744C";

        public static Dictionary<int, List<int>> GetClauseSarfRelations()
        {
                Dictionary<int, List<int>> result = null;
                System.Data.DataTable table = new System.Data.DataTable();
                System.Data.SqlClient.SqlConnection connection = Dal.SqlServer.SqlConnectionFactory.GetNewConnection();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("clause_sarf_relations_getAll", connection);

                try
                {
                    connection.Open();
                    System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command);
                    adapter.Fill(table);
                }
                finally
                {
                    // Runs even when Open or Fill throws, so the connection is not left open. The
                    // exception still propagates and no dictionary is returned.
                    connection.Close();
                }

                result = new Dictionary<int, List<int>>();
                List<int> temp;
                // Groups the rows by clause_id, keeping row order within each list. For example,
                // rows (5,1), (5,3), (7,2) give {5:[1,3], 7:[2]}. A repeated pair is added twice.
                // An empty table gives an empty dictionary, not null. The (int) casts throw if a
                // column holds DBNull or a non-int value.
                foreach (System.Data.DataRow row in table.Rows)
                {
                    if (result.ContainsKey((int)row["clause_id"]))
                    {
                        result[(int)row["clause_id"]].Add((int)row["sarf_id"]);
                    }
                    else
                    {
                        temp = new List<int>();
                        temp.Add((int)row["sarf_id"]);
                        result.Add((int)row["clause_id"], temp);
                    }
                }
            return result;
        }

        /// <summary>
        /// Groups the rows the other way round from GetClauseSarfRelations: the key is verse_id and
        /// each list holds clause ids.
        /// </summary>
        public static Dictionary<int, List<int>> GetClauseVerseRelations()
        {
                Dictionary<int, List<int>> result = null;
                System.Data.DataTable table = new System.Data.DataTable();
                System.Data.SqlClient.SqlConnection connection = Dal.SqlServer.SqlConnectionFactory.GetNewConnection();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("clause_verse_relations_getAll", connection);

                try
                {
                    connection.Open();
                    System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command);
                    adapter.Fill(table);
                }
                finally
                {
                    connection.Close();
                }

                result = new Dictionary<int, List<int>>();
                List<int> temp;
                foreach (System.Data.DataRow row in table.Rows)
                {
                    // For example, rows (verse 10, clause 4) and (verse 10, clause 9) give
                    // {10:[4,9]}.
                    if (result.ContainsKey((int)row["verse_id"]))
                    {
                        result[(int)row["verse_id"]].Add((int)row["clause_id"]);
                    }
                    else
                    {
                        temp = new List<int>();
                        temp.Add((int)row["clause_id"]);
                        result.Add((int)row["verse_id"], temp);
                    }
                }
                return result;
        }

    }
}
