using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Quran.Data;
using Quran.Data.Dal.SqlServer;
using System.Collections.Generic;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Every method creates a new DAL, and so a new connection from SqlConnectionFactory. No state
    /// is kept between calls.
    /// </summary>
    public class LessonSummaryManager
    {
        public LessonSummaryManager() { }

        /// <summary>
        /// Gets all the train lessons from start untill the user's final reached lesson
        /// This is based on the passed in user who has done these lessons
        /// The number of lessons are then enumerated in an array 
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns>Number of lesson unique identifiers</returns>
        public List<int> GetAllLessons(Guid userId)
        {
           // The result is an empty list, never null, when the user has no lessons. The order is
           // as the stored procedure returns it.
           return new LessonSummaryDal().GetAllLessons(userId);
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
           // Pair.First holds the lesson id and Pair.Second the sarf count, both boxed ints. The
           // list is empty when there are no rows.
           return new LessonSummaryDal().GetAllLearnedWordSarfsNoUptoEachLesson(userId);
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
           // Pair.First holds the lesson id and Pair.Second the clause count. The list is empty
           // when there are no rows.
           return new LessonSummaryDal().GetAllLearnedClausesNoUptoEachLesson(userId);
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
           // Pair.First holds the lesson id and Pair.Second the verse count. The list is empty
           // when there are no rows.
           return new LessonSummaryDal().GetAllLearnedVersesNoUptoEachLesson(userId);
        }

        /// <summary>
        /// Gets a list of words train sarfs represented as a SarfList (a list of word sarf) for
        /// the passed in lesson
        /// </summary>
        /// <param name="lessonId">Lesson to get words/sarfs from</param>
        /// <returns>a list of word sarfs represented as SarfList sarfList</returns>
        public SarfList GetLessonSarfs(int lessonId, bool readuncommitted)
        {
            // readuncommitted is passed to LessonDal unchanged, and its effect is decided there.
            return new LessonDal().GetLessonSarfs(lessonId, readuncommitted);
        }

        /// <summary>
        /// Gets a list of train clauses  represented as a ClauseList (a list of Clauses) for
        /// the passed in lesson
        /// </summary>
        /// <param name="lessonId">Lesson to get clauses from</param>
        /// <returns>a list of clauses represented as ClauseList</returns>
        public ClauseList GetLessonClauses(int lessonId, bool readuncommitted)
        {
            return new LessonDal().GetLessonClauses(lessonId, readuncommitted);
        }

        /// <summary>
        /// Gets a list of the train  verses  represented as a VerseList (a list of Verses) for
        /// the passed in lesson
        /// </summary>
        /// <param name="lessonId">Lesson to get verses from</param>
        /// <returns>a list of verses represented as VerseList</returns>
        public VerseList GetLessonVerses(int lessonId)
        {
            // Unlike sarfs and clauses, verses take no readuncommitted flag.
            return new LessonDal().GetLessonVerses(lessonId);
        }

        /// <summary>
        /// Gets the lesson report of all the lessons which the user has done
        /// this represents all the details of the lessons the user has done
        /// </summary>
        /// <param name="userId">User Unique Identifier</param>
        /// <returns>a LessonSummaryList (a list of LessonSummary)</returns>
        public LessonSummaryList GetLessonReport(Guid userId)
        {
            // One LessonSummary is produced for each row the procedure returns.
            return new LessonSummaryDal().GetLessonReport(userId);
           
        }
    }
}
