using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    /// <summary>
    /// Runs stored procedures for the DAL classes: each call opens the command's connection and closes it again.
    /// </summary>
    internal static class DalHelper
    {
        public static SqlCommand StoredProcedure(string name, SqlConnection connection)
        {
            SqlCommand cmd = new SqlCommand(name, connection);
            cmd.CommandType = CommandType.StoredProcedure;
            return cmd;
        }

        public static SqlCommand StoredProcedure(string name, SqlConnection connection, string paramName, int value)
        {
            SqlCommand cmd = StoredProcedure(name, connection);
            cmd.Parameters.Add(paramName, SqlDbType.Int).Value = new SqlInt32(value);
            return cmd;
        }

        public static SqlCommand StoredProcedure(string name, SqlConnection connection, string paramName, Guid value)
        {
            SqlCommand cmd = StoredProcedure(name, connection);
            cmd.Parameters.Add(paramName, SqlDbType.UniqueIdentifier).Value = new SqlGuid(value);
            return cmd;
        }

        public static void Read(SqlCommand cmd, Action<SqlDataReader> readRow)
        {
            try
            {
                cmd.Connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        readRow(reader);
                    }
                }
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public static int Execute(SqlCommand cmd)
        {
            try
            {
                cmd.Connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public static object Scalar(SqlCommand cmd)
        {
            try
            {
                cmd.Connection.Open();
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// The row a single-object reader keeps: the last one, or null when there is none.
        /// </summary>
        public static T Last<T>(List<T> rows) where T : class
        {
            return rows.Count == 0 ? null : rows[rows.Count - 1];
        }

        /// <summary>
        /// Reads a sarf from eight columns starting at the given one: id, word, frequency, is verb, meaning, root, rank, score.
        /// </summary>
        public static Sarf ReadSarf(SqlDataReader reader, int first)
        {
            return new Sarf((int)reader[first], (string)reader[first + 1], (int)reader[first + 2], (bool)reader[first + 3],
                (string)reader[first + 4], (string)reader[first + 5], (int)reader[first + 6], TypeConverter.GetNullableInt(reader[first + 7]));
        }
    }
}
