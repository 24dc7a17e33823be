/*
 * Builds a new, unopened SqlConnection from the configured connection string on every call;
 * CloseConnection ignores null.
 */
using System.Data.SqlClient;

namespace Quran.Data.Dal.SqlServer
{
    public static class SqlConnectionFactory
    {
        public static SqlConnection GetNewConnection()
        {
            return new SqlConnection(Settings.DefaultDbConnectionString);
        }

        public static void CloseConnection(SqlConnection connection)
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }

}
