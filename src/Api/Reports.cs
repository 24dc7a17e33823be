/*
 * Exposes per-user lesson reports by forwarding each call to a new LessonSummaryManager. Methods
 * that take a user id as a string parse it with new Guid, which throws FormatException for
 * malformed text and ArgumentNullException for null before any query runs. Lesson-level methods
 * take the int lesson id directly.
 */
using System;
using System.Collections.Generic;
using Quran.Data;
using Quran.Data.Bll;
using System.Web.UI;

namespace Quran.Api {
    public class Reports {

        public List<int> GetAllLessons(string userId) {
            return new LessonSummaryManager().GetAllLessons(new Guid(userId));
        }

        public SarfList GetLessonSarfs(int lessonId,Boolean readuncommitted) {
            return new LessonSummaryManager().GetLessonSarfs(lessonId,readuncommitted);
        }

        public ClauseList GetLessonClauses(int lessonId,Boolean readuncommitted) {
            return new LessonSummaryManager().GetLessonClauses(lessonId,readuncommitted);
        }

        public VerseList GetLessonVerses(int lessonId) {
            return new LessonSummaryManager().GetLessonVerses(lessonId);
        }

        /// <summary>
        /// Returns System.Web.UI.Pair values, each holding two untyped objects, so callers must
        /// cast First and Second.
        /// </summary>
        public List<Pair> GetAllLearnedWordSarfsNoUptoEachLesson(string userId) {
            return new LessonSummaryManager().GetAllLearnedWordSarfsNoUptoEachLesson(new Guid(userId));
        }

        public List<Pair> GetAllLearnedClausesNoUptoEachLesson(string userId) {
            return new LessonSummaryManager().GetAllLearnedClausesNoUptoEachLesson(new Guid(userId));
        }

        public List<Pair> GetAllLearnedVersesNoUptoEachLesson(string userId) {
            return new LessonSummaryManager().GetAllLearnedVersesNoUptoEachLesson(new Guid(userId));
        }

        public LessonSummaryList GetLessonExamReport(string userId){
            return new LessonSummaryManager().GetLessonReport(new Guid(userId));
        }
    }
}
