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
    /// <summary>
    /// Represents all SQL Server calls that get Clauses for the training lessons.
    /// </summary>
    public class ClauseDal
    {
        /// <summary>
        /// Every method opens and closes this single connection, so calls on one instance must not
        /// overlap.
        /// </summary>
        private SqlConnection connection;
        public ClauseDal()
        {
            this.connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Gets a randomly generated list of specific number of clauses.
        /// </summary>
        /// <param name="count">Number of clauses to get.</param>
        /// <returns>A ClauseList</returns>
        public ClauseList GetRandomClauseList(int count)
        {
            // count is only a capacity hint. The procedure may return fewer rows.
            ClauseList clauses = new ClauseList(count);
            SqlCommand cmd = new SqlCommand("clauses_getRandom", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@count", SqlDbType.Int).Value = new SqlInt32(count);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 0 is the id. Columns 1 and 2 must be non-null strings, or the
                        // cast throws.
                        Clause clause = new Clause((int)reader[0], (string)reader[1], (string)reader[2], null);
                        clauses.Add(clause);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return clauses;
        }

        public ClauseList GetClauseListByIdList(List<int> clauseIds)
        {
            // An empty id list returns an empty ClauseList without touching the database.
            ClauseList clauses = new ClauseList();
            for (int i = 0; i < clauseIds.Count; i++)
            {
                // There is one round trip per id, and the connection opens and closes each time.
                // Missing ids are skipped, duplicates are repeated, and input order is kept.
                SqlCommand cmd = new SqlCommand("clauses_get", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@clause_id", SqlDbType.Int).Value = new SqlInt32(clauseIds[i]);
                try
                {
                    connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The id comes from the input list, not from column 0.
                            Clause clause = new Clause(clauseIds[i], (string)reader[1], (string)reader[2], null);
                            clauses.Add(clause);
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return clauses;
        }

        /// <summary>
        /// Gets all the clauses learned so far in a lesson with each word and with all the roles and words nahv's (nahv roles of the words).
        /// </summary>
        /// <param name="lesson_id">Lesson Unique Identifier to get all the clauses learned so far from.</param>
        /// <returns></returns>
        public ClauseList GetClauseWithWordsAndNahvs(int lesson_id)
        {
            // Rows must arrive sorted by clause index (column 2), because any change of index
            // closes the current clause. For example, indexes 5,5,7 give clause 5 with two words
            // and then clause 7 with one. An index seen again after a different one starts a new
            // clause. No rows yield an empty list.
            ClauseList clauses = new ClauseList();

            WordList words = null;
            int clauseIndex = 0;                // this is a placeholder for the clauses differentiated by NahvRoles
            string nahvRole = "";               // this is a placeholder for the nahv role of a clause
            SqlCommand cmd = new SqlCommand("profile_edu_word_clauses_words_nahv_roles_getLessonClausesWithWordsAndNahvRoles", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@lesson_id", SqlDbType.Int).Value = new SqlInt32(lesson_id);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    int i = 0;
                    while (reader.Read())
                    {
                        int currentClauseIndex = (int)reader[2];
                        string currentNahvRole = (string)reader[5];
                        // The first row opens the first group.
                        if (i == 0)
                        {
                            clauseIndex = currentClauseIndex;
                            words = new WordList();
                        }

                        if (currentClauseIndex == clauseIndex)
                        {
                            Word word = GetWords(reader);               // a word that will hold all the data until it is  inserted into the clause
                            words.Add(word);
                        }
                        else if (currentClauseIndex != clauseIndex)
                        {
                            // The closed clause takes its nahv role from its own last row, because
                            // nahvRole still holds the previous row's value here.
                            Clause theClause = new Clause(clauseIndex, nahvRole, words);     // A new clause that is has its words complete and its nahv read from the database
                            clauses.Add(theClause);
                            Word word = GetWords(reader);                         // a new instance of a new word
                            words = new WordList();
                            words.Add(word);
                        }
                        clauseIndex = currentClauseIndex;
                        nahvRole = currentNahvRole;
                        i++;
                    }
                    // the last clause has its words complete once the reader is done
                    if (i > 0)
                        clauses.Add(new Clause(clauseIndex, nahvRole, words));
                }
            }
            finally
            {
                connection.Close();
            }
            return clauses;
        }

        /// <summary>
        /// Creates a word based on the passed in reader.
        /// </summary>
        /// <param name="reader">A SQLReader representing a word with all the data in it.</param>
        /// <returns>a word with a specific Unique Identifier and a nahv role</returns>
        private Word GetWords(SqlDataReader reader)
        {
            // Column 7 feeds both the constructor's third argument and NahvRole. Columns 3 and 6
            // must be non-null ints.
            return new Word((int)reader[3],(string)reader[4],TypeConverter.GetNullableString(reader[7]),(int)reader[6]) { NahvRole = TypeConverter.GetNullableString(reader[7]) };
        }
    }
}
