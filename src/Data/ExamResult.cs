/*
 * Pairs a lesson id with a list of System.Web.UI.Triplet entries; Triplet holds three untyped
 * objects, so readers must cast First, Second and Third.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace Quran.Data
{
    public class ExamResult
    {

        int lessonId;
        List<Triplet> result;


        public ExamResult() { }
        public ExamResult(int lessonId, List<Triplet> result)
        {
            this.lessonId = lessonId;
            this.result= result;
        }

        public int LessonId {
            get { return lessonId; }
            set { lessonId = value; }
        }

        public List<Triplet> Result
        {
            get { return result; }
            set { result = value; }
        }

    }
}
