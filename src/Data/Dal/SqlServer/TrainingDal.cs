/*
 * Loads sarf, nahv and tajvid lessons, their title lists and the tajvid voice lessons from stored
 * procedures, and maps each row into a lesson object by column position. Every method follows the
 * same steps: it builds a stored-procedure command on the shared connection, opens the connection,
 * reads all rows and closes it in a finally block. Single-lesson methods return null when no row
 * comes back, while list methods return an empty list. The one connection is opened and closed on
 * each call, so an instance must not run two calls at once.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Quran.Data.Dal.SqlServer
{
    public class TrainingDal
    {
        /// <summary>
        /// Created once per instance and reused by every method; each call opens it and its finally
        /// block closes it, so it is closed between calls.
        /// </summary>
        private SqlConnection connection;

        public TrainingDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        public SarfLesson GetSarfLesson(int lessonId)
        {

            SarfLesson lesson = null;
            // Sql command
            SqlCommand cmd = new SqlCommand("sarf_lesson_GetLessonSarfs", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(lessonId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row replaces the previous lesson, so if the procedure returns
                        // several rows only the last is kept. The three-argument constructor takes
                        // columns 0, 1 and 2, and a DBNull in any of them makes the cast throw.
                        lesson = new SarfLesson((int)reader[0], (string)reader[1], (string)reader[2]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return lesson;
        }

        public SarfLessonList GetAllSarfLessonsTitle()
        {
            SarfLesson lesson = null;
            SarfLessonList lessons = new SarfLessonList();
            SqlCommand cmd = new SqlCommand("sarf_lesson_GetAllLessonTitles", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Title rows are read only from columns 0 and 1, so the two-argument
                        // constructor is used here instead of the one GetSarfLesson uses.
                        lesson = new SarfLesson((int)reader[0], (string)reader[1]);
                        lessons.Add(lesson);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return lessons;
        }

        public NahvLesson GetNahvLessons(int lessonId)
        {

            NahvLesson lesson = null;
            // Sql command
            SqlCommand cmd = new SqlCommand("nahv_lessons_GetLessonNahvs", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(lessonId);
            try
            {

                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The same last-row-wins rule as GetSarfLesson applies, and with no rows
                        // the method returns null.
                        lesson = new NahvLesson((int)reader[0], (string)reader[1], (string)reader[2]);
                    }
                }
            }
            finally
            {
                
                connection.Close();
            }
            return lesson;
        }

        public NahvLessonList GetAllNahvLessonsTitle()
        {

            NahvLesson lesson = null;
            NahvLessonList lessons = new NahvLessonList();
            SqlCommand cmd = new SqlCommand("nahv_lessons_GetAllLessonTitles", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Builds one NahvLesson per row from columns 0 and 1, and the list keeps
                        // the row order the procedure returns.
                        lesson = new NahvLesson((int)reader[0], (string)reader[1]);
                        lessons.Add(lesson);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return lessons;
        }

        public TajvidTraining GetTajvidLesson(int lessonId)
        {

            TajvidTraining lesson = null;
            // Sql command
            SqlCommand cmd = new SqlCommand("tajvid_learning_GetTajvidLearning", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            // This procedure takes its key as @id, not as @lesson_id like the sarf and nahv lesson
            // procedures.
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = new System.Data.SqlTypes.SqlInt32(lessonId);
            try
            {

                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The last row wins and no rows gives null, as in the other single-lesson
                        // methods.
                        lesson = new TajvidTraining((int)reader[0], (string)reader[1], (string)reader[2]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return lesson;
        }

        public TajvidTrainingList GetAllTajvidLessonsTitle()
        {

            TajvidTraining lesson = null;
            TajvidTrainingList lessons = new TajvidTrainingList();
            // This name has a double underscore before GetAllTitles and must match the name in the
            // database exactly.
            SqlCommand cmd = new SqlCommand("tajvid_learning__GetAllTitles", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lesson = new TajvidTraining((int)reader[0], (string)reader[1]);
                        lessons.Add(lesson);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return lessons;
        }

        public TajvidVoiceTrainingList GetAllTajvidVoiceLessons()
        {

            TajvidVoiceTraining lesson = null;
            TajvidVoiceTrainingList lessons = new TajvidVoiceTrainingList();
            SqlCommand cmd = new SqlCommand("tajvid_learning_voice__GetAll", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 1 is cast to Guid, so the procedure must return a
                        // uniqueidentifier there; any other type or a DBNull throws
                        // InvalidCastException.
                        lesson = new TajvidVoiceTraining((int)reader[0],(Guid)reader[1], (string)reader[2]);
                        lessons.Add(lesson);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            // Returned even when empty, so callers can iterate without a null check.
            return lessons;
        }

    }
}
