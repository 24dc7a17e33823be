/*
 * Reads and writes a user's lessons and the sarfs, clauses, verses and sarf roles attached to
 * them, each through a SQL Server stored procedure. Most methods open the single connection the
 * instance holds, run their command or commands, and close it in a finally block, so one instance
 * cannot serve two calls at the same time. Rows are mapped into the domain types by column
 * position, and TypeConverter turns nullable columns into null. The Add methods call a procedure
 * once per item and add up the affected-row counts. One AddLessonClauses overload works inside a
 * caller's transaction instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    /// <summary>
    /// Stores the lessons of the users with their sarfs, clauses and verses.
    /// </summary>
    public class LessonDal
    {
        /// <summary>
        /// This is the instance's one connection and it stays closed between calls. Each method
        /// opens it, so a call made while another is still running throws on Open.
        /// </summary>
        private SqlConnection connection;

        public LessonDal()
        {
            // Only builds the connection object from the factory; nothing is opened until a method
            // runs.
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Inserts a lesson from only two of its fields, the user id and the start date; any other
        /// value on the Lesson is ignored. It returns the row count that ExecuteNonQuery reports,
        /// not the id of the new lesson.
        /// </summary>
        public int CreateNewLesson(Lesson lesson)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lessons_create", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(lesson.UserId);
            cmd.Parameters.Add("@date_started", SqlDbType.DateTime).Value = new SqlDateTime(lesson.DateStarted);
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
        /// Returns one Lesson per row. Columns 0 to 2 are cast directly, so a NULL or a value of
        /// another type there throws InvalidCastException. Columns 3 to 6 may be NULL and become
        /// null through TypeConverter. A user with no lessons gets an empty list, not null.
        /// </summary>
        public LessonList GetLessonList(Guid userId)
        {
            LessonList lessons = new LessonList();
            SqlCommand cmd = new SqlCommand("profile_edu_word_lessons_getForUser", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                // The reader is disposed inside the try, before the finally closes the connection.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lessons.Add(new Lesson((int)reader[0], (Guid)reader[1], (DateTime)reader[2], TypeConverter.GetNullableDateTime(reader[3]),
                            TypeConverter.GetNullableString(reader[4]), TypeConverter.GetNullableInt(reader[5]), TypeConverter.GetNullableInt(reader[6])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return lessons;
        }

        /// <summary>
        /// Returns the id of the user's last lesson, or null when the user has no lesson.
        /// </summary>
        public int? GetLastLessonId(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lessons_getLastId", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                object lastId = cmd.ExecuteScalar();
                // ExecuteScalar gives DBNull when the first column of the first row is NULL, and
                // null when no row comes back. This branch covers the first case, and the cast
                // below turns the second into null as well.
                if (lastId == DBNull.Value)
                    return null;
                // Unboxing to int? needs the column to be an int: a bigint or decimal value throws
                // InvalidCastException instead of converting.
                return (int?)lastId;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sends both the user id and the lesson id along with the level, and returns the rows the
        /// procedure reports as affected.
        /// </summary>
        public int SetLessonLevel(Guid userId, int lessonId, int finalLevel)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lessons_setFinalLevel", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            cmd.Parameters.Add("@final_level", SqlDbType.Int).Value = new SqlInt32(finalLevel);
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
        /// Stores the raw counts with no ratio taken here, so 3 right out of 4 is sent as 3 and 4,
        /// not as 75.
        /// </summary>
        public int SetLessonClauseScore(int lessonId, int correctCount, int totalCount)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lessons_setClauseScore", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            cmd.Parameters.Add("@correct_no", SqlDbType.Int).Value = new SqlInt32(correctCount);
            cmd.Parameters.Add("@total_no", SqlDbType.Int).Value = new SqlInt32(totalCount);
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
        /// Sarfs of the lesson with the lesson owner's scores. readUncommitted also reads rows that an open transaction has written.
        /// </summary>
        public SarfList GetLessonSarfs(int lessonId, bool readUncommitted)
        {
            SarfList sarfs = new SarfList();
            SqlCommand cmd = new SqlCommand("profile_edu_word_words_getLessonSarfs", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            // This code sets no isolation level itself; the flag is only passed on to the
            // procedure as a bit.
            cmd.Parameters.Add("@read_uncommitted", SqlDbType.Bit).Value = new SqlBoolean(readUncommitted);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row gives eight sarf columns by position: 0, 2 and 6 as int, 3 as
                        // bool, and 1, 4 and 5 as string. All of these are cast directly and must
                        // be non-null; only column 7 may be NULL.
                        sarfs.Add(new Sarf((int)reader[0], (string)reader[1], (int)reader[2], (bool)reader[3], (string)reader[4], (string)reader[5],
                            (int)reader[6], TypeConverter.GetNullableInt(reader[7])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return sarfs;
        }

        /// <summary>
        /// Adds each sarf to the lesson with one call of the procedure; returns the number of rows added.
        /// </summary>
        public int AddLessonSarfs(int lessonId, SarfList sarfs)
        {
            // Sums the affected-row counts, so three sarfs that each add one row give 3. No
            // transaction wraps the loop, so if one call throws, the rows of the calls before it
            // stay written. An empty list opens and closes the connection and returns 0.
            int added = 0;
            try
            {
                connection.Open();
                foreach (Sarf sarf in sarfs)
                {
                    // A new command is made per sarf, each run on the connection that was opened
                    // once above.
                    SqlCommand cmd = new SqlCommand("profile_edu_word_words_add", connection);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
                    cmd.Parameters.Add("@sarf_id", SqlDbType.Int).Value = new SqlInt32(sarf.SarfId);
                    added += cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
            return added;
        }

        /// <summary>
        /// Clauses of the lesson. readUncommitted also reads rows that an open transaction has written.
        /// </summary>
        public ClauseList GetLessonClauses(int lessonId, bool readUncommitted)
        {
            ClauseList clauses = new ClauseList();
            SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_getLessonClauses", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            cmd.Parameters.Add("@read_uncommitted", SqlDbType.Bit).Value = new SqlBoolean(readUncommitted);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Words are left null here, so callers of this method must not walk Words;
                        // GetLessonClausesWithWords is the method that fills them.
                        clauses.Add(new Clause((int)reader[0], (string)reader[1], (string)reader[2], null));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return clauses;
        }

        /// <summary>
        /// Clauses of the lesson with their words, each word with its sarf and the lesson owner's score.
        /// Rows: clause id, text, meaning, word id, word text, word meaning, word ref, then the eight sarf columns.
        /// </summary>
        public ClauseList GetLessonClausesWithWords(int lessonId)
        {
            ClauseList clauses = new ClauseList();
            SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_getLessonClausesWithWords", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Groups rows into clauses by comparing each row's clause id with the last
                        // clause added, so the rows must come grouped by clause. Ids 5, 5, 7 give
                        // clause 5 with two words and clause 7 with one. Ids 5, 7, 5 would give
                        // three Clause objects, two of them for clause 5.
                        if (clauses.Count == 0 || clauses[clauses.Count - 1].ClauseId != (int)reader[0])
                            clauses.Add(new Clause((int)reader[0], (string)reader[1], (string)reader[2], new WordList()));
                        // Column 5 is passed before column 4, and the word ref in column 6 goes
                        // last. Columns 7 to 14 build the word's sarf in the same layout that
                        // GetLessonSarfs reads from columns 0 to 7.
                        clauses[clauses.Count - 1].Words.Add(new Word((int)reader[3], (string)reader[5], (string)reader[4],
                            new Sarf((int)reader[7], (string)reader[8], (int)reader[9], (bool)reader[10], (string)reader[11], (string)reader[12],
                                (int)reader[13], TypeConverter.GetNullableInt(reader[14])), (int)reader[6]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return clauses;
        }

        public ClauseList GetClauseWithWordsAndNahvs(int lessonId)
        {
            // Delegates to a new ClauseDal; this instance's connection is not opened.
            return new ClauseDal().GetClauseWithWordsAndNahvs(lessonId);
        }

        /// <summary>
        /// Sarfs of the words of the lesson's clauses.
        /// </summary>
        public SarfList GetClauseWithWordsAndSarfRoles(int lessonId)
        {
            // Uses the same eight-column sarf layout as GetLessonSarfs and adds one Sarf per row
            // with no merging. A sarf that comes back on several rows therefore appears that many
            // times in the list.
            SarfList sarfs = new SarfList();
            SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_getWordSarfs", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        sarfs.Add(new Sarf((int)reader[0], (string)reader[1], (int)reader[2], (bool)reader[3], (string)reader[4], (string)reader[5],
                            (int)reader[6], TypeConverter.GetNullableInt(reader[7])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return sarfs;
        }

        /// <summary>
        /// Adds the clauses on the caller's connection, inside its transaction; returns the number of rows added.
        /// </summary>
        public int AddLessonClauses(int lessonId, ClauseList clauses, SqlConnection connection, SqlTransaction trans)
        {
            int added = 0;
            foreach (Clause clause in clauses)
            {
                // The transaction must be set on each command, because SqlClient will not run a
                // command that lacks it on a connection with a pending local transaction.
                SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_add", connection, trans);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
                cmd.Parameters.Add("@clause_id", SqlDbType.Int).Value = new SqlInt32(clause.ClauseId);
                added += cmd.ExecuteNonQuery();
            }
            return added;
        }

        /// <summary>
        /// Uses the same procedure as the transactional overload, but takes raw ids and runs on
        /// this instance's own connection with no transaction. Calls made before a failing one stay
        /// written.
        /// </summary>
        public int AddLessonClauses(int lessonId, List<int> clauseIds)
        {
            int added = 0;
            try
            {
                connection.Open();
                foreach (int clauseId in clauseIds)
                {
                    SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_add", connection);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
                    cmd.Parameters.Add("@clause_id", SqlDbType.Int).Value = new SqlInt32(clauseId);
                    added += cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
            return added;
        }

        public VerseList GetLessonVerses(int lessonId)
        {
            VerseList verses = new VerseList();
            SqlCommand cmd = new SqlCommand("profile_edu_word_verses_getLessonVerses", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each verse uses seven columns: four ints, then three strings, all cast
                        // directly, so a NULL in any of them throws InvalidCastException.
                        verses.Add(new Verse((int)reader[0], (int)reader[1], (int)reader[2], (int)reader[3], (string)reader[4],
                            (string)reader[5], (string)reader[6]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return verses;
        }

        /// <summary>
        /// Sends only each verse's VerseId; the other Verse fields are not used. The count and the
        /// failure behaviour match AddLessonSarfs.
        /// </summary>
        public int AddLessonVerses(int lessonId, VerseList verses)
        {
            int added = 0;
            try
            {
                connection.Open();
                foreach (Verse verse in verses)
                {
                    SqlCommand cmd = new SqlCommand("profile_edu_word_verses_add", connection);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
                    cmd.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verse.VerseId);
                    added += cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
            return added;
        }

        /// <summary>
        /// Works like the Verse overload but takes the ids directly.
        /// </summary>
        public int AddLessonVerses(int lessonId, List<int> verseIds)
        {
            int added = 0;
            try
            {
                connection.Open();
                foreach (int verseId in verseIds)
                {
                    SqlCommand cmd = new SqlCommand("profile_edu_word_verses_add", connection);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
                    cmd.Parameters.Add("@verse_id", SqlDbType.Int).Value = new SqlInt32(verseId);
                    added += cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
            return added;
        }

        /// <summary>
        /// Sarf roles of the words of the lesson's sarfs, in the columns of words_sarf_roles_getWordsWithSarfRoles.
        /// </summary>
        public SarfRoleList GetLessonSarfRoles(int lessonId)
        {
            SarfRoleList roles = new SarfRoleList();
            SqlCommand cmd = new SqlCommand("words_sarf_roles_getLessonSarfRoles", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Reads columns out of order: 2, 3 and 4, then 8 before 5, 6 and 7, then
                        // 9, with 11 and 12 as nullable bools. Columns 0, 1 and 10 are not read,
                        // and the string columns must be non-null.
                        roles.Add(new SarfRole((string)reader[2], (string)reader[3], (string)reader[4], (string)reader[8], (string)reader[5],
                            (string)reader[6], (string)reader[7], (string)reader[9], TypeConverter.GetNullableBool(reader[11]),
                            TypeConverter.GetNullableBool(reader[12])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return roles;
        }

        public NahvGroup GetNahvGroup(int groupId)
        {
            NahvList nahvs = new NahvList();
            SqlCommand cmd = new SqlCommand("nahv_groups_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@group_id", SqlDbType.Int).Value = new SqlInt32(groupId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        nahvs.Add(new Nahv((int)reader[0], (string)reader[1]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            // An unknown group id gives a group with an empty nahv list, not null.
            return new NahvGroup(groupId, nahvs);
        }
    }
}
