/*
 * Reads and writes user rows in SQL Server through stored procedures, mapping columns to and from
 * the User type. Each instance takes one connection from SqlConnectionFactory in its constructor.
 * Every method opens that connection, runs one command and closes it in a finally block, so it is
 * closed again even when a call throws. Because all methods share the single connection, calls on
 * one instance must not overlap. Create turns known constraint violations into numeric codes,
 * while the other methods let database errors reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;


namespace Quran.Data.Dal.SqlServer
{
	/// <summary>
	/// This class will do data operation for User entity.
	/// </summary>
    public class UserDal
    {


        /// <summary>
        /// Shared by all methods; it stays closed between calls and is open only while one command
        /// runs.
        /// </summary>
        SqlConnection connection;

        public UserDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Returns the first column of the first row, or Guid.Empty when the procedure yields no
        /// row, so callers test for Guid.Empty rather than catch an exception.
        /// </summary>
        public Guid GetUserId(string username)
        {
            SqlCommand commad = new SqlCommand("users_getUserIdByUsername", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("@username", SqlDbType.VarChar).Value = new SqlString(username);
            try
            {
                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        return (Guid)reader[0];
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return Guid.Empty;
        }

        public User Get(Guid UserId)
        {
            // Columns map in fixed order to id, username, password bytes, secret question, secret
            // answer, email and creation date. If several rows come back the last one wins, and
            // with no rows the method returns null.
            User u = null;
            SqlCommand commad = new SqlCommand("users_getUser", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(UserId);

            try
            {
                connection.Open();
                using (SqlDataReader reader = commad.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        u = new User(
                            (Guid)reader[0],
                            (string)reader[1],
                            (byte[])reader[2],
                            (string)reader[3],
                            (string)reader[4],
                            (string)reader[5],
                            (DateTime)reader[6]
                           );
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return u;
        }

        /// <summary>
        /// On success returns the count reported by ExecuteNonQuery. A SqlException whose message
        /// contains PK_users_1 returns 8, UK_users_1 returns 9 and FK_users_roles returns 10, and
        /// any other SqlException is rethrown. Matching is by substring of the message text, so
        /// these codes depend on the constraint names staying unchanged.
        /// </summary>
        public int Create(User user)
        {
            SqlCommand commad = new SqlCommand("users_createUser", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(user.UserId);
            commad.Parameters.Add("@username", SqlDbType.VarChar).Value = new SqlString(user.Username);
            // The password goes to the database as the already encrypted bytes held by the User,
            // typed as binary.
            commad.Parameters.Add("@password", SqlDbType.Binary).Value = new SqlBinary(user.EncryptedPassword);
            commad.Parameters.Add("@secret_q", SqlDbType.NVarChar).Value = new SqlString(user.SecretQuestion);
            commad.Parameters.Add("@secret_a", SqlDbType.NVarChar).Value = new SqlString(user.SecretAnswer);
            commad.Parameters.Add("@email", SqlDbType.VarChar).Value = new SqlString(user.Email);
            commad.Parameters.Add("@date_created", SqlDbType.DateTime).Value = new SqlDateTime(user.DateCreated);

            try
            {
                connection.Open();
                return commad.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                if (ex.Message.IndexOf("PK_users_1") > -1)
                {
                    return 8;
                }
                if (ex.Message.IndexOf("UK_users_1") > -1)
                {
                    return 9;
                }
                if (ex.Message.IndexOf("FK_users_roles") > -1)
                {
                    return 10;
                }
                throw ex;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sends the same seven parameters as Create, creation date included, but catches nothing,
        /// so constraint violations arrive as SqlException.
        /// </summary>
        public int Update(User user)
        {
            SqlCommand commad = new SqlCommand("users_updateUser", connection);
            commad.CommandType = CommandType.StoredProcedure;
            commad.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(user.UserId);
            commad.Parameters.Add("@username", SqlDbType.VarChar).Value = new SqlString(user.Username);
            commad.Parameters.Add("@password", SqlDbType.Binary).Value = new SqlBinary(user.EncryptedPassword);
            commad.Parameters.Add("@secret_q", SqlDbType.NVarChar).Value = new SqlString(user.SecretQuestion);
            commad.Parameters.Add("@secret_a", SqlDbType.NVarChar).Value = new SqlString(user.SecretAnswer);
            commad.Parameters.Add("@email", SqlDbType.VarChar).Value = new SqlString(user.Email);
            commad.Parameters.Add("@date_created", SqlDbType.DateTime).Value = new SqlDateTime(user.DateCreated);

            try
            {
                connection.Open();
                return commad.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
