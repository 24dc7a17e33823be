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
        private SqlConnection connection;

        public LessonDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        public int CreateNewLesson(Lesson lesson)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("profile_edu_word_lessons_create", connection, "@uid", lesson.UserId);
            cmd.Parameters.Add("@date_started", SqlDbType.DateTime).Value = new SqlDateTime(lesson.DateStarted);
            return DalHelper.Execute(cmd);
        }

        public LessonList GetLessonList(Guid userId)
        {
            LessonList lessons = new LessonList();
            DalHelper.Read(DalHelper.StoredProcedure("profile_edu_word_lessons_getForUser", connection, "@uid", userId),
                reader => lessons.Add(new Lesson((int)reader[0], (Guid)reader[1], (DateTime)reader[2], TypeConverter.GetNullableDateTime(reader[3]),
                    TypeConverter.GetNullableString(reader[4]), TypeConverter.GetNullableInt(reader[5]), TypeConverter.GetNullableInt(reader[6]))));
            return lessons;
        }

        /// <summary>
        /// Returns the id of the user's last lesson, or null when the user has no lesson.
        /// </summary>
        public int? GetLastLessonId(Guid userId)
        {
            return (int?)DalHelper.Scalar(DalHelper.StoredProcedure("profile_edu_word_lessons_getLastId", connection, "@uid", userId));
        }

        public int SetLessonLevel(Guid userId, int lessonId, int finalLevel)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("profile_edu_word_lessons_setFinalLevel", connection, "@uid", userId);
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
            cmd.Parameters.Add("@final_level", SqlDbType.Int).Value = new SqlInt32(finalLevel);
            return DalHelper.Execute(cmd);
        }

        public int SetLessonClauseScore(int lessonId, int correctCount, int totalCount)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("profile_edu_word_lessons_setClauseScore", connection, "@lesson_id", lessonId);
            cmd.Parameters.Add("@correct_no", SqlDbType.Int).Value = new SqlInt32(correctCount);
            cmd.Parameters.Add("@total_no", SqlDbType.Int).Value = new SqlInt32(totalCount);
            return DalHelper.Execute(cmd);
        }

        /// <summary>
        /// Sarfs of the lesson with the lesson owner's scores. readUncommitted also reads rows that an open transaction has written.
        /// </summary>
        public SarfList GetLessonSarfs(int lessonId, bool readUncommitted)
        {
            return ReadSarfs(ReadCommand("profile_edu_word_words_getLessonSarfs", lessonId, readUncommitted));
        }

        public int AddLessonSarfs(int lessonId, SarfList sarfs)
        {
            return AddLessonItems("profile_edu_word_words_add", "@sarf_id", lessonId, sarfs.ConvertAll(s => s.SarfId));
        }

        /// <summary>
        /// Clauses of the lesson. readUncommitted also reads rows that an open transaction has written.
        /// </summary>
        public ClauseList GetLessonClauses(int lessonId, bool readUncommitted)
        {
            ClauseList clauses = new ClauseList();
            DalHelper.Read(ReadCommand("profile_edu_word_clauses_getLessonClauses", lessonId, readUncommitted),
                reader => clauses.Add(new Clause((int)reader[0], (string)reader[1], (string)reader[2], null)));
            return clauses;
        }

        /// <summary>
        /// Clauses of the lesson with their words, each word with its sarf and the lesson owner's score.
        /// Rows: clause id, text, meaning, word id, word text, word meaning, word ref, then the eight sarf columns.
        /// </summary>
        public ClauseList GetLessonClausesWithWords(int lessonId)
        {
            ClauseList clauses = new ClauseList();
            DalHelper.Read(DalHelper.StoredProcedure("profile_edu_word_clauses_getLessonClausesWithWords", connection, "@lesson_id", lessonId), reader =>
            {
                if (clauses.Count == 0 || clauses[clauses.Count - 1].ClauseId != (int)reader[0])
                    clauses.Add(new Clause((int)reader[0], (string)reader[1], (string)reader[2], new WordList()));
                clauses[clauses.Count - 1].Words.Add(new Word((int)reader[3], (string)reader[5], (string)reader[4], DalHelper.ReadSarf(reader, 7), (int)reader[6]));
            });
            return clauses;
        }

        public ClauseList GetClauseWithWordsAndNahvs(int lessonId)
        {
            return new ClauseDal().GetClauseWithWordsAndNahvs(lessonId);
        }

        /// <summary>
        /// Sarfs of the words of the lesson's clauses.
        /// </summary>
        public SarfList GetClauseWithWordsAndSarfRoles(int lessonId)
        {
            return ReadSarfs(DalHelper.StoredProcedure("profile_edu_word_clauses_getWordSarfs", connection, "@lesson_id", lessonId));
        }

        /// <summary>
        /// Adds the clauses on the caller's connection, inside its transaction.
        /// </summary>
        public int AddLessonClauses(int lessonId, ClauseList clauses, SqlConnection connection, SqlTransaction trans)
        {
            return AddLessonItems("profile_edu_word_clauses_add", "@clause_id", lessonId, clauses.ConvertAll(c => c.ClauseId), connection, trans);
        }

        public int AddLessonClauses(int lessonId, List<int> clauseIds)
        {
            return AddLessonItems("profile_edu_word_clauses_add", "@clause_id", lessonId, clauseIds);
        }

        public VerseList GetLessonVerses(int lessonId)
        {
            VerseList verses = new VerseList();
            DalHelper.Read(DalHelper.StoredProcedure("profile_edu_word_verses_getLessonVerses", connection, "@lesson_id", lessonId),
                reader => verses.Add(new Verse((int)reader[0], (int)reader[1], (int)reader[2], (int)reader[3], (string)reader[4],
                    (string)reader[5], (string)reader[6])));
            return verses;
        }

        public int AddLessonVerses(int lessonId, VerseList verses)
        {
            return AddLessonItems("profile_edu_word_verses_add", "@verse_id", lessonId, verses.ConvertAll(v => v.VerseId));
        }

        public int AddLessonVerses(int lessonId, List<int> verseIds)
        {
            return AddLessonItems("profile_edu_word_verses_add", "@verse_id", lessonId, verseIds);
        }

        /// <summary>
        /// Sarf roles of the words of the lesson's sarfs, in the columns of words_sarf_roles_getWordsWithSarfRoles.
        /// </summary>
        public SarfRoleList GetLessonSarfRoles(int lessonId)
        {
            SarfRoleList roles = new SarfRoleList();
            DalHelper.Read(DalHelper.StoredProcedure("words_sarf_roles_getLessonSarfRoles", connection, "@lesson_id", lessonId),
                reader => roles.Add(new SarfRole((string)reader[2], (string)reader[3], (string)reader[4], (string)reader[8], (string)reader[5],
                    (string)reader[6], (string)reader[7], (string)reader[9], TypeConverter.GetNullableBool(reader[11]), TypeConverter.GetNullableBool(reader[12]))));
            return roles;
        }

        public NahvGroup GetNahvGroup(int groupId)
        {
            NahvList nahvs = new NahvList();
            DalHelper.Read(DalHelper.StoredProcedure("nahv_groups_get", connection, "@group_id", groupId),
                reader => nahvs.Add(new Nahv((int)reader[0], (string)reader[1])));
            return new NahvGroup(groupId, nahvs);
        }

        private SqlCommand ReadCommand(string procedure, int lessonId, bool readUncommitted)
        {
            SqlCommand cmd = DalHelper.StoredProcedure(procedure, connection, "@lesson_id", lessonId);
            cmd.Parameters.Add("@read_uncommitted", SqlDbType.Bit).Value = new SqlBoolean(readUncommitted);
            return cmd;
        }

        private SarfList ReadSarfs(SqlCommand cmd)
        {
            SarfList sarfs = new SarfList();
            DalHelper.Read(cmd, reader => sarfs.Add(DalHelper.ReadSarf(reader, 0)));
            return sarfs;
        }

        private int AddLessonItems(string procedure, string idParam, int lessonId, List<int> ids)
        {
            try
            {
                connection.Open();
                return AddLessonItems(procedure, idParam, lessonId, ids, connection, null);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Adds each item to the lesson with one call of the procedure; returns the number of rows added.
        /// </summary>
        private int AddLessonItems(string procedure, string idParam, int lessonId, List<int> ids, SqlConnection connection, SqlTransaction trans)
        {
            int added = 0;
            foreach (int id in ids)
            {
                SqlCommand cmd = new SqlCommand(procedure, connection, trans);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);
                cmd.Parameters.Add(idParam, SqlDbType.Int).Value = new SqlInt32(id);
                added += cmd.ExecuteNonQuery();
            }
            return added;
        }
    }
}
