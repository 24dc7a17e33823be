using System;
using System.Collections.Generic;
using Quran.Data;
using Quran.Data.Bll;
using System.Web.UI;

namespace Quran.Api {
    public class Reports {

        public List<int> GetAllLessons(string userId) {
            return new LessonSummeryManager().GetAllLessons(new Guid(userId));
        }

        public SarfList GetLessonSarfs(int lessonId,Boolean readuncommitted) {
            return new LessonSummeryManager().GetLessonSarfs(lessonId,readuncommitted);
        }

        public ClauseList GetLessonClauses(int lessonId,Boolean readuncommitted) {
            return new LessonSummeryManager().GetLessonClauses(lessonId,readuncommitted);
        }

        public VerseList GetLessonVerses(int lessonId) {
            return new LessonSummeryManager().GetLessonVerses(lessonId);
        }

        public List<Pair> GetAllLearnedWordSarfsNoUptoEachLesson(string userId) {
            return new LessonSummeryManager().GetAllLearnedWordSarfsNoUptoEachLesson(new Guid(userId));
        }

        public List<Pair> GetAllLearnedClausesNoUptoEachLesson(string userId) {
            return new LessonSummeryManager().GetAllLearnedClausesNoUptoEachLesson(new Guid(userId));
        }

        public List<Pair> GetAllLearnedVersesNoUptoEachLesson(string userId) {
            return new LessonSummeryManager().GetAllLearnedVersesNoUptoEachLesson(new Guid(userId));
        }

        public LessonSummaryList GetLessonExamReport(string userId){
            return new LessonSummeryManager().GetLessonReport(new Guid(userId));
        }
    }
}
