/*
 * Reads tafsir records through two stored procedures and turns each result row into a Tafsir that
 * holds a TafsirBook. Both methods share the one connection made in the constructor. Each opens it
 * before the reader runs and closes it in a finally block, even when reading throws, so calls on
 * one instance must not overlap.
 */
using System.Data.SqlClient;
using System.Data;

namespace Quran.Data.Dal.SqlServer
{
	/// <summary>
	/// Summary description for TafsirDal.
	/// </summary>
	public class TafsirDal
	{
        SqlConnection connection;
		public TafsirDal()
		{
            connection = SqlConnectionFactory.GetNewConnection();
		}

        public Tafsir GetFromBook(int verseId, int bookId)
        {
            SqlCommand cmd = new SqlCommand("tafsirs_getFromBook", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@verse_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(verseId);
            cmd.Parameters.Add("@book_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(bookId);

            Tafsir tafsir = null;
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    TafsirBook book = null;
                    while (reader.Read())
                    {
                        // Each row overwrites the previous result, so the last row wins, and no
                        // rows gives null. Columns 3, 4 and 2 feed TafsirBook in that order, and a
                        // DBNull in any cast column throws InvalidCastException.
                        book = new TafsirBook((int)reader[3], (string)reader[4], (string)reader[2]);
                        tafsir = new Tafsir((int)reader[0], (string)reader[1], verseId, book);
                    }

                }
            }
            finally
            {
                connection.Close();
            }
            return tafsir;
        }

        public TafsirList GetAllForVerse(int verseId)
        {
            SqlCommand cmd = new SqlCommand("tafsirs_getAllForVerse", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@verse_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(verseId);

            TafsirList tafsirs = new TafsirList();
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    TafsirBook book = null;
                    Tafsir tafsir = null;
                    while (reader.Read())
                    {
                        book = new TafsirBook((int)reader[3], (string)reader[5], (string)reader[4]);
                        // Unlike GetFromBook, the verse id comes from column 1 of the row rather
                        // than from the parameter, and the book columns shift to 3, 5 and 4. An
                        // empty result gives an empty list.
                        tafsir = new Tafsir((int)reader[0], (string)reader[2], (int)reader[1], book);
                        tafsirs.Add(tafsir);
                    }

                }
            }
            finally
            {
                connection.Close();
            }
            
            return tafsirs;
        }
	}
}
