using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace Quran.Data.Dal.SqlServer
{
    public class LessonSummaryDal
    {
        /// <summary>
        /// Every method opens this one connection inside try and closes it in finally, so a failed
        /// read still releases it. Calls on one instance must not overlap.
        /// </summary>
        private SqlConnection connection;
        /// <summary>
        /// Creates a new instance of LessonSummaryDal.
        /// </summary>
        public LessonSummaryDal()
        {
            this.connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// gets all the train words Sarfs that a user should have learned so far up untill each lesson
        /// could be used to determine which lesson had how many sarfs as its train and
        /// could be used to check if a certain lesson was learned or not based on the passed in user id
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns>a List of Pair</returns>
        public List<Pair> GetAllLearnedWordSarfsNoUptoEachLesson(Guid userId)
        {
            List<Pair> pairs = new List<Pair>();
            SqlCommand cmd = new SqlCommand("profile_edu_word_words_GetAllLearnedWordSarfsNoUptoLesson", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            // The user id is the only filter. An unknown id simply yields no rows.
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Pair pair = new Pair();
                        // Both casts require non-null int columns. A NULL throws
                        // InvalidCastException.
                        pair.First = (int)reader[0];               // lesson_id
                        pair.Second = (int)reader[1];              // sarfs_no
                        pairs.Add(pair);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return pairs;
        }

        /// <summary>
        /// gets all the train clauses that a user should have learned so far up untill each lesson
        /// could be used to determine which lesson had how many clauses as its train and
        /// could be used to check if a certain lesson was learned or not based on the passed in user id
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns>a List of Pair</returns>
        public List<Pair> GetAllLearnedClausesNoUptoEachLesson(Guid userId)
        {
            List<Pair> pairs = new List<Pair>();
            SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_GetAllLearnedClausesNoUptoLesson", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Pair pair = new Pair();
                        // As with sarfs, a NULL in either column throws on the cast.
                        pair.First = (int)reader[0];               // lesson_id
                        pair.Second = (int)reader[1];              // clauses_no
                        pairs.Add(pair);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return pairs;
        }

        /// <summary>
        /// gets all the train verses that a user should have learned so far up untill each lesson
        /// could be used to determine which lesson had how many verses as its train and
        /// could be used to check if a certain lesson was learned or not based on the passed in user id
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns>a List of Pair</returns>
        public List<Pair> GetAllLearnedVersesNoUptoEachLesson(Guid userId)
        {
            List<Pair> pairs = new List<Pair>();
            SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_GetAllLearnedVersesNoUptoLesson", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Pair pair = new Pair();
                        // As with sarfs, a NULL in either column throws on the cast.
                        pair.First = (int)reader[0];               // lesson_id
                        pair.Second = (int)reader[1];              // verses_no
                        pairs.Add(pair);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return pairs;
        }

        /// <summary>
        /// Gets all the lessons from start untill the user's final reached lesson
        /// This is based on the passed in user who has done these lessons
        /// The number of lessons are then enumerated in an array 
        /// </summary>
        /// <param name="userId">User Unique Identifier Identifier</param>
        /// <returns>NUmber of lesson unique identifiers</returns>
        public List<int> GetAllLessons(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lesson_getAllLessons", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);

            // Ids keep the order the procedure returns them in. The list is empty when the user
            // has done no lessons.
            List<int> lessons = new List<int>();

            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int lesson_id = (int)reader[0];
                        lessons.Add(lesson_id);             // lesson_id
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
        /// Gets the lesson report of all the lessons which the user has done
        /// this represents all the details of the lessons the user has done
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns>a LessonSummaryList (a list of LessonSummary)</returns>
        public LessonSummaryList GetLessonReport(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lesson_exam_getLessonReport", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);

            LessonSummaryList list = new LessonSummaryList();
            LessonSummary lesson = null;

            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Constructor arguments do not follow column order: columns 1 and 2, then
                        // 8, 7, 5, 4, 6. Columns 0 and 3 are unread. Only columns 1 and 2 are cast
                        // directly, and the rest go through GetNullableInt.
                        lesson = new LessonSummary((int)reader[1], (int)reader[2], TypeConverter.GetNullableInt(reader[8]), TypeConverter.GetNullableInt(reader[7]), TypeConverter.GetNullableInt(reader[5]), TypeConverter.GetNullableInt(reader[4]),TypeConverter.GetNullableInt(reader[6]));

                        list.Add(lesson);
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
