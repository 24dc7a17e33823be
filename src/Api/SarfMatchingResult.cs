/*
 * Pairs one sarf id with a yes/no matching outcome, set through the two-argument constructor or
 * the two properties.
 */
namespace Quran.Api
{
    /// <summary>
    /// Stores the sarfId and the corresponding matching results
    /// </summary>
    public class SarfMatchingResult
    {
        int sarfId;
        bool result;

        /// <summary>
        /// Leaves sarfId at 0 and result at false until the properties are set.
        /// </summary>
        public SarfMatchingResult()
        {
        }


        /// <summary>
        /// The SarfId argument is copied into the field sarfId as given, with no range check.
        /// </summary>
        public SarfMatchingResult(int SarfId, bool result)
        {
            this.sarfId = SarfId;
            this.result = result;
        }

        
        public int SarfId
        {
            get
            {
                return this.sarfId;
            }
            set
            {
                sarfId = value;
            }
        }
        public bool Result
        {
            get
            {
                return this.result;
            }
            set
            {
                result = value;
            }
        }
    }
}
