/*
 * Reads and writes word data through SQL Server stored procedures and maps each result row, by
 * column position, into Sarf, SarfCorrelation, Nahv and SarfRole objects and their list types.
 * Every method except the transactional IncreaseScore runs on the one connection created in the
 * constructor. It opens that connection just before executing and closes it in a finally block,
 * and because opening an already open SqlConnection throws, calls on one instance must not
 * overlap. The transactional IncreaseScore instead works on a connection and transaction the
 * caller supplies and has already opened, and it leaves the commit or rollback to that caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace Quran.Data.Dal.SqlServer
{
    public class WordDal
    {
        /// <summary>
        /// Shared by every method except the transactional IncreaseScore; it is opened and closed
        /// within each call and never held open between calls.
        /// </summary>
        private SqlConnection connection;

        public WordDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Returns a fresh connection separate from the field, suitable for passing with a
        /// transaction to the IncreaseScore overload that takes them; the caller owns it and must
        /// open and close it.
        /// </summary>
        public SqlConnection CreateNewDbConnection()
        {
            return SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Each row holds one correlation: column 0 is its id, column 1 is an int passed as the
        /// last constructor argument, columns 2–8 and 16 build the first Sarf, and columns 9–15 and
        /// 17 build the second.
        /// </summary>
        public SarfCorrelationList GetRandomCorrelatives(Guid UserId, int SarfId, int count)
        {
            // count only sets the list's starting capacity; the number of items is decided by how
            // many rows the procedure returns.
            SarfCorrelationList list = new SarfCorrelationList(count);
            SqlCommand cmd = new SqlCommand("words_correlation_getRandTopForSarf", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid",SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(UserId);
            cmd.Parameters.Add("@SarfId", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(SarfId);
            cmd.Parameters.Add("@count", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(count);
            // @rand is always sent as 3, regardless of the caller's arguments.
            cmd.Parameters.Add("@rand", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(3);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // i counts rows read so far, so Insert(i, ...) places each item at the end and
                    // the list keeps reader order.
                    for (int i = 0; reader.Read(); i++)
                    {
                        // Direct casts throw InvalidCastException if any of these columns is
                        // DBNull; only columns 16 and 17 go through TypeConverter.GetNullableInt.
                        Sarf s1 = new Sarf((int)reader[2], (string)reader[3], (int)reader[4], (bool)reader[5], (string)reader[6], (string)reader[7], (int)reader[8],
                            TypeConverter.GetNullableInt(reader[16]));
                        Sarf s2 = new Sarf((int)reader[9], (string)reader[10], (int)reader[11], (bool)reader[12], (string)reader[13], (string)reader[14], (int)reader[15],
                            TypeConverter.GetNullableInt(reader[17]));
                        SarfCorrelation corr = new SarfCorrelation((int)reader[0], s1, s2, (int)reader[1]);
                        // The pair is swapped so that Sarf1 is the requested Sarf whenever it
                        // appears in the row; for example, asking for SarfId 5 with a row pairing
                        // 9 and 5 yields Sarf1 = 5 and Sarf2 = 9.
                        if (s2.SarfId == SarfId)
                        {
                            corr.Sarf1 = s2;
                            corr.Sarf2 = s1;
                        }
                        list.Insert(i, corr);
                    }
                }
            }
            finally
            {
                // Closing in finally runs even when a cast or the reader throws, so the next call
                // on this instance can open the connection again.
                connection.Close();
            }
            return list;
        }


        /// <summary>
        /// Returns the rows the procedure selects for from and upto, in reader order; each row uses
        /// columns 0–7 in the same layout as one Sarf in GetRandomCorrelatives.
        /// </summary>
        public SarfList GetSarfList(Guid UserId,int from,int upto)
        {
            SarfList list = new SarfList();
            SqlCommand cmd = new SqlCommand("word_sarfs_aksar_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(UserId);
            cmd.Parameters.Add("@from",SqlDbType.Int).Value =new System.Data.SqlTypes.SqlInt32(from);
            cmd.Parameters.Add("@upto", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(upto);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; reader.Read(); i++)
                    {
                        Sarf s1 = new Sarf((int)reader[0], (string)reader[1], (int)reader[2], (bool)reader[3], (string)reader[4], (string)reader[5], (int)reader[6],TypeConverter.GetNullableInt(reader[7]));
                        list.Insert(i, s1);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return list;
        }

        

        /// <summary>
        /// Uses the same row layout as GetSarfList; count is both passed to the procedure and used
        /// as initial capacity, so the procedure decides how many rows come back.
        /// </summary>
        public SarfList GetRandomSarfList(Guid UserId, int from, int upto, int count)
        {
            SarfList list = new SarfList(count);
            SqlCommand cmd = new SqlCommand("word_sarfs_getRandom", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(UserId);
            cmd.Parameters.Add("@from", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(from);
            cmd.Parameters.Add("@upto", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(upto);
            cmd.Parameters.Add("@count", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(count);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Sarf s1 = new Sarf((int)reader[0], (string)reader[1], (int)reader[2], (bool)reader[3], (string)reader[4], (string)reader[5], (int)reader[6],TypeConverter.GetNullableInt(reader[7]));
                        list.Add(s1);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return list;
        }

        /// <summary>
        /// Returns the affected-row count reported by ExecuteNonQuery, which is -1 if the procedure
        /// runs with SET NOCOUNT ON.
        /// </summary>
        public int SetScore(Guid UserId, int SarfId, int score)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_sarf_scores_set", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(UserId);
            cmd.Parameters.Add("@sarf_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(SarfId);
            cmd.Parameters.Add("@score", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(score);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// All score logic lives in the procedure; this method forwards the six values and returns
        /// ExecuteNonQuery's affected-row count.
        /// </summary>
        public int IncreaseScore(Guid UserId, int SarfId, int increment,int defaultScore,int max,int min)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_sarf_scores_increase", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(UserId);
            cmd.Parameters.Add("@sarf_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(SarfId);
            cmd.Parameters.Add("@increment", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(increment);
            cmd.Parameters.Add("@default_score", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(defaultScore);
            cmd.Parameters.Add("@max", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(max);
            cmd.Parameters.Add("@min", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(min);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Runs the increase procedure once per dictionary entry, where the key is the SarfId and
        /// the value the increment, and sums the affected-row counts; for example, {4: 1, 7: -2}
        /// makes two calls, and an empty dictionary returns 0. The connection parameter hides the
        /// field, must already be open and is never opened or closed here. An exception partway
        /// through leaves the earlier calls inside the caller's uncommitted transaction.
        /// </summary>
        public int IncreaseScore(Guid UserId, Dictionary<int,int> increments, int defaultScore, int max, int min,SqlConnection connection,SqlTransaction trans)
        {
            int changed = 0;
            foreach (int sarfId in increments.Keys)
            {
                SqlCommand cmd = new SqlCommand("profile_edu_sarf_scores_increase", connection, trans);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new System.Data.SqlTypes.SqlGuid(UserId);
                cmd.Parameters.Add("@sarf_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(sarfId);
                cmd.Parameters.Add("@increment", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(increments[sarfId]);
                cmd.Parameters.Add("@default_score", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(defaultScore);
                cmd.Parameters.Add("@max", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(max);
                cmd.Parameters.Add("@min", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(min);
                changed += cmd.ExecuteNonQuery();
            }
            return changed;
        }

        /// <summary>
        /// Returns column 0 of each row in reader order; a DBNull value in that column throws on
        /// the string cast.
        /// </summary>
        public List<string> GetRelatedWordsForStringRoot(string root)
        {
            SqlCommand cmd = new SqlCommand("words_root_getRelatedWordsForStringRoot", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@root", SqlDbType.NVarChar).Value = new System.Data.SqlTypes.SqlString(root);
            List<string> list = new List<string>();
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string word = (string)reader[0];
                        list.Add(word);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return list;
        }

        /// <summary>
        /// Builds each Nahv from columns 1 and 3 only; any other columns the procedure returns are
        /// ignored.
        /// </summary>
        public NahvList GetWordNahvRoles(int id)
        {
            SqlCommand cmd = new SqlCommand("words_getWithNahvRoles", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(id);
            NahvList list = new NahvList();
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Nahv nahv = new Nahv((int)reader[1], (string)reader[3]);
                        list.Add(nahv);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return list;
        }

        /// <summary>
        /// Columns are passed in the order 2, 3, 4, 8, 5, 6, 7, 9, so column 8 becomes the fourth
        /// argument. Columns 11 and 12 go through GetNullableBool, and columns 0, 1 and 10 are not
        /// read.
        /// </summary>
        public SarfRoleList GetWordSarfRoles(int wordId)
        {
            SqlCommand cmd = new SqlCommand("words_sarf_roles_getWordsWithSarfRoles", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@word_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(wordId);
            SarfRoleList list = new SarfRoleList();
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SarfRole sarf = new SarfRole((string)reader[2], (string)reader[3], (string)reader[4],
                            (string)reader[8], (string)reader[5], (string)reader[6], (string)reader[7], (string)reader[9],
                            TypeConverter.GetNullableBool(reader[11]), TypeConverter.GetNullableBool(reader[12]));
                        list.Add(sarf);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return list;
        }
    }
}
