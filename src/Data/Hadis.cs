/*
 * Holds one hadis: its id, its text and the id of the verse it is tied to, set by the
 * three-argument constructor or the properties.
 */
namespace Quran.Data
{
   public class Hadis
    {
        int hadisId;

        string hadisText;

        int verseId;

        /// <summary>
        /// hadisId and verseId are both ints, so passing them in swapped places still compiles.
        /// </summary>
        public Hadis(int hadisId,string hadisText,int verseId)
        {
            this.hadisId = hadisId;
            this.hadisText = hadisText;
            this.verseId = verseId;
        }

        /// <summary>
        /// Leaves both ids at 0 and the text null.
        /// </summary>
        public Hadis() { }
     

        public int HadisId
        {
            get
            {
                return this.hadisId;
            }
            set
            {
                this.hadisId = value;
            }

        }

        public int VerseId
        {
            get
            {
                return this.verseId;
            }
            set
            {
                this.verseId = value;
            }

        }

        public string HadisText
        {
            get
            {
                return this.hadisText;
            }
            set
            {
                this.hadisText = value;
            }

        }

    }
}
