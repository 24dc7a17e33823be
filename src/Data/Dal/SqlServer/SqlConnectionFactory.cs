using System.Data.SqlClient;

namespace Quran.Data.Dal.SqlServer
{
    public static class SqlConnectionFactory
    {
        public static SqlConnection GetNewConnection()
        {
            SqlConnection connection = new SqlConnection(Settings.DefaultDbConnectionString);

            return connection;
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
