/*
 * Typed list of ExamResult with default and capacity constructors.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class ExamResultList : List<ExamResult>
    {
        public ExamResultList() : base() {; }
        public ExamResultList(int capacity) : base(capacity) {; }
    }
}
