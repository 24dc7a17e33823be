/*
 * Reads learning-profile data and ownership checks for a user through SQL Server stored
 * procedures. Each instance holds one connection from SqlConnectionFactory. Each method opens it,
 * runs one command and closes it in a finally block, so the connection is closed even when the
 * command throws. Calls on one instance must not overlap, since they share that connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    public class LearningProfileDal
    {
        private SqlConnection connection;
        public LearningProfileDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        public LearningProfile Get(Guid UserId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_getLearningProfile", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            //parameters:
            //user id
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(UserId);
            

            //fill dataset
            LearningProfile LP = null;

            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // If the procedure returns several rows, each one replaces LP, so the last row
                    // wins.
                    while (reader.Read())
                    {
                        // A stored -1 in the level or step-length column stands for no value and
                        // becomes null.
                        int? level = (int)reader[0] == -1 ? (int?)null : (int)reader[0];
                        int? stepLength = (int)reader[1] == -1 ? (int?)null : (int)reader[1];
                        LearningProfileStatus status = ReadStatus((int)reader[2]);

                        LP = new LearningProfile(UserId, level, stepLength, status);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            // Null when the procedure returns no rows.
            return LP;
        }

        /// <summary>
        /// Codes 0 to 6 map to named statuses in order. Any other code, negative ones included,
        /// falls back to AwaitingSarfMatchingResults.
        /// </summary>
        private LearningProfileStatus ReadStatus(int statCode)
        {
            LearningProfileStatus status;
            if (statCode == 0)
                status = LearningProfileStatus.NoLessonPreTestNotTaken;
            else if (statCode == 1)
                status = LearningProfileStatus.NoLessonPreTestTaken;
            else if (statCode == 2)
                status = LearningProfileStatus.ClausesCreated;
            else if (statCode == 3)
                status = LearningProfileStatus.ExamExpired;
            else if (statCode == 4)
                status = LearningProfileStatus.ExamNotExpired;
            else if (statCode == 5)
                status = LearningProfileStatus.ExamFailed;
            else if (statCode == 6)
                status = LearningProfileStatus.ExamPassed;
            else
                status = LearningProfileStatus.AwaitingSarfMatchingResults;
            return status;
        }

        public bool UserOwnsLesson(Guid userId, Int32 lessonId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lessons_CheckUserOwnsLesson", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@user_id", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lessonId);

            try
            {
                connection.Open();
                // ExecuteScalar yields null when no row comes back, and Convert.ToInt32(null) is
                // 0, so that case reads as not owned.
                int ownerId = Convert.ToInt32(cmd.ExecuteScalar());
                // Only a result of exactly 2 counts as ownership; any other value returns false.
                if (ownerId == 2)
                    return true;
                else
                    return false;
            }

            finally
            {
                connection.Close();
            }
        }

        public bool UserOwnsExam(Guid userId, Int32 examId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_exams_CheckUserOwnsLesson", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@user_id", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("exam_id", SqlDbType.Int).Value = new SqlInt32(examId);
            try
            {
                connection.Open();
                int ownerId = Convert.ToInt32(cmd.ExecuteScalar());
                if (ownerId == 2)
                    return true;
                else
                    return false;
            }

            finally
            {
                connection.Close();
            }
        }

        public int GetUserLastLevel(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lesson_getFinalLevel", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@user_id", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);

            try
            {
                connection.Open();
                // The scalar result is unboxed directly, so the procedure must return an int
                // value.
                return (int)cmd.ExecuteScalar();
            }

            finally
            {
                connection.Close();
            }
        }
    }
}
