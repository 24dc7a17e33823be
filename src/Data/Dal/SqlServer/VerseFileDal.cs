/*
 * Maps the file and ghari stored procedures onto typed results. It provides single lookups by
 * verse, chapter or joza together with a ghari and file type; lists for one verse, chapter or joza
 * without a ghari filter; per-ghari lists of chapter and tartil files; and the gharis that have
 * chapter or tartil files. Each method opens the instance's one connection, reads every row and
 * closes it in a finally, so calls on one instance must not overlap. All five-column file rows are
 * read by the same positional pattern, with the ghari id and name columns folded into a new Ghari
 * for each row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    /// <summary>
    /// Reads the audio and video files of verses, chapters, jozas and tartils.
    /// Every file procedure returns: file id, verse/chapter/joza id, ghari id, ghari name, file type.
    /// </summary>
    public class VerseFileDal
    {
        private SqlConnection connection;

        public VerseFileDal()
        {
            // The connection object lives as long as the instance; only its open state changes
            // from call to call.
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// The three arguments together pick a file. The method returns null when no row matches.
        /// </summary>
        public VerseFile Get(int verseId, int ghariId, FileType type)
        {
            VerseFile file = null;
            SqlCommand cmd = new SqlCommand("verse_files_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);
            cmd.Parameters.Add("@ghari_id", SqlDbType.Int).Value = new SqlInt32(ghariId);
            // (int)type sends the enum's numeric value, and column 4 is cast back to FileType on
            // the way out, so the stored numbers must follow FileType's numbering.
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            try
            {
                // Open is inside the try, so a failed Open also reaches the finally, where Close
                // on an unopened connection does nothing.
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // VerseFile takes the guid file id first and the verse id second, in
                        // column order. A later row overwrites this one, so if several rows match,
                        // the last one is returned.
                        file = new VerseFile((Guid)reader[0], (int)reader[1], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]);
                    }
                }
            }
            finally
            {
                // This runs even if a cast throws mid-read, after the using block has already
                // disposed the reader.
                connection.Close();
            }
            return file;
        }

        /// <summary>
        /// Unlike the three-argument overload, no ghari is sent, so rows for several gharis can
        /// come back. The list is empty, not null, when none match.
        /// </summary>
        public VerseFileList Get(int verseId, FileType type)
        {
            VerseFileList files = new VerseFileList();
            SqlCommand cmd = new SqlCommand("verse_files_getForVerse", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // (FileType)(int) unboxes the column to int first and then converts it; an
                        // int with no named FileType member still converts without error.
                        files.Add(new VerseFile((Guid)reader[0], (int)reader[1], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return files;
        }

        public ChapterFiles GetChapterFileForGhari(int chapterId, int ghariId, FileType type)
        {
            // Null when no row matches; the last row wins if there are several.
            ChapterFiles file = null;
            SqlCommand cmd = new SqlCommand("chapter_files_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@chapter_id", SqlDbType.Int).Value = new SqlInt32(chapterId);
            cmd.Parameters.Add("@ghari_id", SqlDbType.Int).Value = new SqlInt32(ghariId);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // ChapterFiles takes the chapter id from column 1 before the file guid
                        // from column 0, the reverse of VerseFile, so the indexes run opposite to
                        // the argument order.
                        file = new ChapterFiles((int)reader[1], (Guid)reader[0], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return file;
        }

        /// <summary>
        /// Same row mapping as GetChapterFileForGhari, collected into a list without a ghari
        /// filter.
        /// </summary>
        public ChapterFileList GetAllChapterFilesForChapter(int chapterId, FileType type)
        {
            ChapterFileList files = new ChapterFileList();
            SqlCommand cmd = new SqlCommand("chapter_files_getForChapter", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@chapter_id", SqlDbType.Int).Value = new SqlInt32(chapterId);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        files.Add(new ChapterFiles((int)reader[1], (Guid)reader[0], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return files;
        }

        /// <summary>
        /// Mirrors GetChapterFileForGhari for a joza: JozaFiles also takes column 1 before column
        /// 0, and null means no match.
        /// </summary>
        public JozaFiles GetJozaFileForGhari(int jozaId, int ghariId, FileType type)
        {
            JozaFiles file = null;
            SqlCommand cmd = new SqlCommand("joza_files_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@joza_id", SqlDbType.Int).Value = new SqlInt32(jozaId);
            cmd.Parameters.Add("@ghari_id", SqlDbType.Int).Value = new SqlInt32(ghariId);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        file = new JozaFiles((int)reader[1], (Guid)reader[0], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return file;
        }

        /// <summary>
        /// List form of GetJozaFileForGhari for the given joza without a ghari filter; the list is
        /// empty when nothing matches.
        /// </summary>
        public JozaFileList GetJozaFileForAllJoza(int jozaId, FileType type)
        {
            JozaFileList files = new JozaFileList();
            SqlCommand cmd = new SqlCommand("joza_files_getForJoza", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@joza_id", SqlDbType.Int).Value = new SqlInt32(jozaId);
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = new SqlInt32((int)type);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        files.Add(new JozaFiles((int)reader[1], (Guid)reader[0], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return files;
        }

        /// <summary>
        /// Gharis that have chapter files.
        /// </summary>
        public List<Ghari> GetAllForChapterGharies()
        {
            // Returns a plain List<Ghari>, while GetAllGhaiesForTartiles builds a GhariList from
            // the same two-column layout.
            List<Ghari> gharis = new List<Ghari>();
            SqlCommand cmd = new SqlCommand("gharis_getAllForChapters", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Here the ghari id and name are columns 0 and 1, not 2 and 3 as in the
                        // file rows, because these procedures return gharis alone.
                        gharis.Add(new Ghari((int)reader[0], (string)reader[1]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return gharis;
        }

        /// <summary>
        /// No file type is sent, so the list can mix file types for the ghari; each row still
        /// carries its own type in column 4.
        /// </summary>
        public ChapterFileList GetAllChaptersForGhari(int ghariId)
        {
            ChapterFileList files = new ChapterFileList();
            SqlCommand cmd = new SqlCommand("chapter_files_getForGhari", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ghari_id", SqlDbType.Int).Value = new SqlInt32(ghariId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        files.Add(new ChapterFiles((int)reader[1], (Guid)reader[0], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return files;
        }

        /// <summary>
        /// Gharis that have tartil files.
        /// </summary>
        public GhariList GetAllGhaiesForTartiles()
        {
            GhariList gharis = new GhariList();
            SqlCommand cmd = new SqlCommand("gharis_getAllForTartils", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same id and name columns as GetAllForChapterGharies.
                        gharis.Add(new Ghari((int)reader[0], (string)reader[1]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return gharis;
        }

        public TartilFileList GetTartilsForGhari(int ghariId)
        {
            TartilFileList files = new TartilFileList();
            SqlCommand cmd = new SqlCommand("tartil_files_getForGhari", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ghari_id", SqlDbType.Int).Value = new SqlInt32(ghariId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // TartilFile follows the ChapterFiles argument order, column 1 first and
                        // then the guid in column 0. No file type is sent, so every type for the
                        // ghari comes back.
                        files.Add(new TartilFile((int)reader[1], (Guid)reader[0], new Ghari((int)reader[2], (string)reader[3]),
                            (FileType)(int)reader[4]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return files;
        }
    }
}
