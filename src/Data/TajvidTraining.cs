/*
 * Holds a tajvid lesson's id, title and text. The class is partial, so other declarations may add
 * members.
 */
namespace Quran.Data
{
    public partial class TajvidTraining
    {
        private int id;
        private string title;
        private string text;

        public TajvidTraining()
        {
        }

        public TajvidTraining(int id, string title, string text)
        {
            this.id = id;
            this.title = title;
            this.text = text;
        }
    /// <summary>
    /// Leaves text null, so the object carries only the id and title. Code that reads Text must
    /// handle null.
    /// </summary>
    public TajvidTraining(int id, string title)
    {
      this.id = id;
      this.title = title;
    }

    public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
