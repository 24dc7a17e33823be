/*
 * Holds one verse translation: its own id, the verse id, the translated text and a
 * VerseTranslators value. VerseManager.GetForTranslator returns one of these for a given verse and
 * translator id.
 */
namespace Quran.Data
{
    /// <summary>
    /// Summary description for VerseTranlations.
    /// </summary>
    public class VerseTranlations
    {
        private int transId;
        private int verseId;
        private string translation;
        private VerseTranslators translator;

        /// <summary>
        /// Leaves all fields at their defaults so code can fill them in through the properties.
        /// </summary>
        public VerseTranlations()
        { }

        /// <summary>
        /// Stores each argument unchanged and without validation, so an instance holds exactly what
        /// the caller or data layer passed in.
        /// </summary>
        public VerseTranlations(int transId, int verseId, string translation, VerseTranslators translator)
        {
            this.transId = transId;
            this.verseId = verseId;
            this.translation = translation;
            this.translator = translator;
        }

        /// <summary>
        /// transId
        /// </summary>
        public int TransId
        {
            get { return this.transId; }
            set { this.transId = value; }
        }

        /// <summary>
        /// translation
        /// </summary>
        public string Translation
        {
            get { return this.translation; }
            set { this.translation = value; }
        }

        /// <summary>
        /// verseId
        /// </summary>
        public int VerseId
        {
            get { return this.verseId; }
            set { this.verseId = value; }
        }

        /// <summary>
        /// translator
        /// </summary>
        public VerseTranslators Translator
        {
            get { return this.translator; }
            set { this.translator = value; }
        }
    }
}
