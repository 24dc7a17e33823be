using System.Data.SqlClient;

namespace Quran.Data.Dal.SqlServer
{
    public static class SqlConnectionFactory
    {
        static SqlConnection connection = null;

        public static SqlConnection GetNewConnection()
        {
            connection = new SqlConnection(Settings.DefaultDbConnectionString);

            return connection;
        }

        public static void CloseConnection()
        {
            if (connection != null)
            {
                connection.Close();
            }
        }
    }

}
