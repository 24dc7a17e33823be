/*
 * Holds one translator's numeric id and name, set together by the two-argument constructor or one
 * at a time through the properties.
 */
namespace Quran.Data
{
    public class VerseTranslators
    {
        int translatorId;

        string name;

        /// <summary>
        /// Leaves translatorId at 0 and name null.
        /// </summary>
        public VerseTranslators() { }
        /// <summary>
        /// Takes the id first, then the name; neither is checked.
        /// </summary>
        public VerseTranslators(int translatorId,string name) 
        {
            this.translatorId = translatorId;
            this.name = name;
        }
     
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                name = value;
            }

        }
       
        public int TranslatorId
        {
            get
            {
                return this.translatorId;
            }
            set
            {
                translatorId = value;
            }

        }
    }
}
