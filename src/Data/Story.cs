/*
 * Holds one story text tied to a verse id, with its own story id, as a plain mutable record.
 */
namespace Quran.Data
{
    /// <summary>
    /// Summary description for Story.
    /// </summary>
    public class Story
    {
        private int storyId;
        private int verseId;
        private string text;

        public Story()
        {
            
        }
        
        /// <summary>
        /// The parameters come in the order story id, verse id, text, while the body assigns text
        /// before verse id; the order of assignment has no effect.
        /// </summary>
        public Story(int storyId, int verseId, string text)
        {
            this.storyId = storyId;
            this.text = text;
            this.verseId = verseId;
        }
        
        public string Text
        {
            get{return this.text;}
            set{this.text = value;}
        }

        public int StoryId
        {
            get { return this.storyId; }
            set { this.storyId = value; }
        }

        public int VerseId
        {
            get { return this.verseId; }
            set { this.verseId = value; }
        }
    }
}
