/*
 * Carries the next pre-test questions and the progress list together as one value. Both properties
 * read and write the two fields directly, and the parameterless constructor leaves both of them
 * null.
 */
using System.Collections.Generic;
using Quran.Data;

namespace Quran.Api
{
    /// <summary>
    /// The next questions of the pre-test together with the progress so far.
    /// </summary>
    public class PreTestResponse
    {
        private QuestionList questions;
        /// <summary>
        /// Holds the list instance the caller passed, not a copy of it.
        /// </summary>
        private List<int> progress;

        public PreTestResponse()
        {
        }

        public PreTestResponse(QuestionList questions, List<int> progress)
        {
            this.questions = questions;
            this.progress = progress;
        }

        public QuestionList Questions
        {
            get { return questions; }
            set { questions = value; }
        }

        public List<int> Progress
        {
            get { return progress; }
            set { progress = value; }
        }
    }
}
