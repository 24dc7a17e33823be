/*
 * Stores and loads word exams through SQL Server stored procedures, keeping each exam's question
 * list and user answers as BinaryFormatter blobs. Every public method builds a command on the
 * instance's single connection, opens it, runs the procedure and closes it in a finally block.
 * Because the connection is shared, calls on one instance must not overlap. Reads turn the blobs
 * back into QuestionList and AnswerList objects through the private helpers. GetLessonExamsDetails
 * goes further and flattens each stored exam into question, correct-answer and user-answer text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.UI;

using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;

namespace Quran.Data.Dal.SqlServer
{
    public class ExamDal
    {
        /// <summary>
        /// Shared by every method of the instance; each method opens and closes it itself, so it is
        /// not left open between calls.
        /// </summary>
        private SqlConnection connection;

        public ExamDal()
        {
            this.connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Returns null when the procedure yields no row; if it yields several, each overwrites
        /// exam and the last one is returned.
        /// </summary>
        public Exam Get(int id)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_exam_get", connection);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.Add("@exam_id", SqlDbType.Int).Value = new SqlInt32(id);
            Exam exam = null;
            try
            {
                connection.Open();

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The id argument is reused instead of reading column 0, column 4 is not
                        // read, and answers start as null and are attached below.
                        exam = new Exam(id,
                                        (int)dr[1],
                                        DeserializeQuestions((byte[])dr[2]),
                                        null,
                                        (DateTime)dr[5],
                                        (DateTime)dr[6],
                                        TypeConverter.GetNullableBool(dr[7]));
                        // The answers column can be NULL, in which case UserAnswers stays null;
                        // otherwise the blob is deserialized and set on the exam.
                        if (!dr[3].GetType().Equals(typeof(DBNull)))
                        {
                            exam.UserAnswers = DeserializeAnswers((byte[])dr[3]);
                        }
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return exam;
        }

        /// <summary>
        /// Reads like Get, but the id comes from column 0 and the dates and status are read from
        /// columns 4, 5 and 6 rather than 5, 6 and 7.
        /// </summary>
        public Exam GetLast(Guid UserId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_exams_getLastForUser", connection);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(UserId);
            Exam exam = null;
            try
            {
                connection.Open();

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        exam = new Exam((int)dr[0],
                                        (int)dr[1],
                                        DeserializeQuestions((byte[])dr[2]),
                                        null,
                                        (DateTime)dr[4],
                                        (DateTime)dr[5],
                                        TypeConverter.GetNullableBool(dr[6]));

                        if (!dr[3].GetType().Equals(typeof(DBNull)))
                        {
                            exam.UserAnswers = DeserializeAnswers((byte[])dr[3]);
                        }
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return exam;
        }


        /// <summary>
        /// Inserts an exam for the user and returns what ExecuteNonQuery reports, which is a row
        /// count, not the new exam's id.
        /// </summary>
        public int Create(Guid userId, Exam exam)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_exam_create", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(exam.LessonId);
            // The whole question list is stored as one binary blob that Get and GetLast read back
            // with DeserializeQuestions.
            cmd.Parameters.Add("@question", SqlDbType.Binary).Value = new SqlBinary(SerializeQuestions(exam.Questions));
            // SerializeAnswers returns null instead of a blob when UserAnswers is null.
            cmd.Parameters.Add("@user_answers", SqlDbType.Binary).Value = new SqlBinary(SerializeAnswers(exam.UserAnswers));
            cmd.Parameters.Add("@date_created", SqlDbType.DateTime).Value = new SqlDateTime(exam.Created);
            cmd.Parameters.Add("@date_expires", SqlDbType.DateTime).Value = new SqlDateTime(exam.Expires);
            // Status and the three counters are nullable, so they are added through TypeConverter
            // helpers rather than wrapped directly in Sql types.
            TypeConverter.CreateParamFromNullableBool(exam.Status, "@status", cmd);
            TypeConverter.CreateParamFromNullableInt(exam.CorrectAnswersNo, "@correct_answers_no", cmd);
            TypeConverter.CreateParamFromNullableInt(exam.IncorrectAnswersNo, "@incorrect_answers_no", cmd);
            TypeConverter.CreateParamFromNullableInt(exam.QuestionsNo, "@questions_no", cmd);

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
        /// Overwrites every stored field of exam.ID for the user, reserializing questions and
        /// answers in full, and returns ExecuteNonQuery's count.
        /// </summary>
        public int Update(Guid userId,Exam exam)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_exam_update", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value =new SqlGuid(userId);
            cmd.Parameters.Add("@exam_id", SqlDbType.Int).Value = new SqlInt32(exam.ID);
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(exam.LessonId);
            cmd.Parameters.Add("@questions", System.Data.SqlDbType.Binary).Value = new SqlBinary(SerializeQuestions(exam.Questions));
            cmd.Parameters.Add("@user_answers", System.Data.SqlDbType.Binary).Value = new SqlBinary(SerializeAnswers(exam.UserAnswers));
            cmd.Parameters.Add("@date_created", SqlDbType.DateTime).Value = new SqlDateTime(exam.Created);
            cmd.Parameters.Add("@date_expires", SqlDbType.DateTime).Value = new SqlDateTime(exam.Expires);
            TypeConverter.CreateParamFromNullableBool(exam.Status,"@status",cmd);
            TypeConverter.CreateParamFromNullableInt(exam.CorrectAnswersNo,"@correct_answers_no",cmd);
            TypeConverter.CreateParamFromNullableInt(exam.IncorrectAnswersNo, "@incorrect_answers_no", cmd);
            TypeConverter.CreateParamFromNullableInt(exam.QuestionsNo, "@questions_no", cmd);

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
        /// Builds one ExamResult per returned row, using column 1 as its id. Each question in the
        /// row becomes a Triplet: First holds the question text, Second the correct choice text,
        /// and Third the user's answer text.
        /// </summary>
        public ExamResultList GetLessonExamsDetails(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("profile_edu_word_lesson_exam_getPassedExamDetails", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);

            ExamResultList examResultList = new ExamResultList();
            QuestionList questionList;
            AnswerList answerList=null;
             
            try
            {
                connection.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {

                        questionList = DeserializeQuestions((byte[])dr[2]);
                        
                        answerList = DeserializeAnswers((byte[])dr[3]);

                        int ID =(int) dr[1];
                        List<Triplet> triplets = new List<Triplet>();

                        int counter = 0;
                        
                        foreach (Question q in questionList)
                        {
                            // Questions, correct answers and user answers are matched by position.
                            // The answer list must therefore hold at least as many entries as the
                            // question list, in the same order.
                            Answer ans = answerList[counter];
                            Triplet t = new Triplet();
                            
                            t.First = q.QuestionText;

                            // A FourChoiceAnswer value is a 1-based choice index, with 0 meaning
                            // no choice. Value 3 selects Choices[2], while 0 leaves Second null.
                            if (questionList.CorrectAnswers[counter].GetType() == typeof(FourChoiceAnswer))
                            {
                                var fourChoiceAnswer = (FourChoiceAnswer)questionList.CorrectAnswers[counter];
                                int value = (int)fourChoiceAnswer.AnswerValue;
                                if (value != 0) t.Second = q.Choices[value - 1].ChoiceText;
                            }
                            // For a single-choice question the correct text is taken from the
                            // first choice.
                            if (questionList.CorrectAnswers[counter].GetType() == typeof(SingleChoiceAnswer))
                            {
                                t.Second = q.Choices[0].ChoiceText;
                            }


                            // The user's four-choice answer uses the same 1-based index, so value
                            // 0 leaves Third null.
                            if (ans.GetType() == typeof(FourChoiceAnswer))
                            {
                                var fourChoiceAnswer = (FourChoiceAnswer)ans;
                                int value = (int)fourChoiceAnswer.AnswerValue;
                                if (value != 0) t.Third = q.Choices[value - 1].ChoiceText;
                                
                            }
                            // A single-choice answer's text and value are joined with a hyphen, so
                            // text abc and value 1 give abc-1.
                            if (ans.GetType() == typeof(SingleChoiceAnswer))
                            {
                                Pair p = new Pair();
                                p.First = ((SingleChoiceAnswer)ans).AnswerText;
                                p.Second = ((SingleChoiceAnswer)ans).AnswerValue;
                                t.Third = p.First.ToString()+"-" + p.Second.ToString();
                            }
                            // counter advances only after both lookups, so the next question reads
                            // the next correct answer and the next user answer.
                            counter++;
                            triplets.Add(t);
                        }

                        ExamResult examResult = new ExamResult(ID, triplets);
                        examResultList.Add(examResult);
                        
                    }

                }
            }
            finally
            {
                connection.Close();
            }
            return examResultList;
        }


        /// <summary>
        /// Copies the three integer columns of the last row returned into First, Second and Third.
        /// With no rows, an empty Triplet whose members are null is returned.
        /// </summary>
        public Triplet ShowLastExamResult(Guid uid)
        {

            SqlCommand cmd = new SqlCommand("profile_edu_word_exam_getLastExamForUser", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(uid);

            Triplet examlast = new Triplet();
            try
            {
                connection.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {

                        examlast.First = ((int)dr[0]);
                        examlast.Second = ((int)dr[1]);
                        examlast.Third = ((int)dr[2]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return examlast;

        }

        //helper methods
        private byte[] SerializeQuestions(QuestionList questions)
        {
            // The whole QuestionList object graph is written, so every type in it must be
            // serializable. Changing those types can stop blobs already stored from being read
            // back.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, questions);
            byte[] buffer = ms.ToArray();
            ms.Close();
            return buffer;

        }
        /// <summary>
        /// Inverse of SerializeQuestions; the cast throws if the blob holds any type other than
        /// QuestionList.
        /// </summary>
        private QuestionList DeserializeQuestions(byte[] questions)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(questions);
            QuestionList q = (QuestionList)formatter.Deserialize(ms);
            ms.Close();
            return q;
        }

        private byte[] SerializeAnswers(AnswerList answers)
        {
            // A null answer list becomes a null byte array rather than an empty blob, matching the
            // null case in DeserializeAnswers.
            if (answers != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                formatter.Serialize(ms, answers);
                byte[] buffer = ms.ToArray();
                ms.Close();
                return buffer;
            }
            else return null;

        }
        private AnswerList DeserializeAnswers(byte[] answers)
        {
            // A null array yields a null list, the inverse of the null case in SerializeAnswers.
            if (answers!=null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(answers);
            AnswerList a = (AnswerList)formatter.Deserialize(ms);
            ms.Close();
            return a;
            }
            else return null;
        }

    }
}
