/*
 * Holds one text record linked to a verse by verseId, with its own shaanId;
 * VerseManager.GetVerseShaan returns it from the data layer.
 */
namespace Quran.Data
{
	/// <summary>
	/// Summary description for Shaan.
	/// </summary>
	public class Shaan
	{
        private int shaanId;
        private int verseId;
        private string text;

        /// <summary>
        /// Leaves both ids at 0 and the text null so the properties can fill them in later.
        /// </summary>
        public Shaan()
        {
            
        }
        /// <summary>
        /// Stores the arguments as given, without checking that the verse exists.
        /// </summary>
        public Shaan(int shaanId, int verseId, string text)
        {
            this.shaanId = shaanId;
            this.verseId = verseId;
            this.text = text;
        }
        /// <summary>
        /// VerseId
        /// </summary>
        public int VerseId
        {
            get { return this.verseId; }
            set { this.verseId = value; }
        }
        /// <summary>
        /// ShaanId
        /// </summary>
        public int ShaanId
        {
            get { return this.shaanId; }
            set { this.shaanId = value; }
        }
        
        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
	}
}
