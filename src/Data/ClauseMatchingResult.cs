/*
 * Pairs a clause id with a boolean outcome in a mutable holder whose fields can be set through its
 * constructor or its properties.
 */
namespace Quran.Data
{
    public class ClauseMatchingResult
    {
        private int clauseId;
        private bool result;

        /// <summary>
        /// Leaves clauseId at 0 and result at false until the properties are set.
        /// </summary>
        public ClauseMatchingResult()
        {
        }
        public ClauseMatchingResult(int clauseId, bool result)
        {
            this.clauseId = clauseId;
            this.result = result;
        }

        public int ClauseId
        {
            get { return clauseId; }
            set { clauseId = value; }
        }

        public bool Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
