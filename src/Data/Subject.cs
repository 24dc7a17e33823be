/*
 * Holds one subject record: its id and name, the verse it belongs to, a statement text and a
 * parent subject id. The constructors fill different subsets, and the fields they skip keep the
 * default 0 or null. SearchManager.SubjectAutoComplete uses the id-and-name form, so its objects
 * carry a VerseId and ParentSubject of 0 and a null statement.
 */
namespace Quran.Data
{
    public class Subject
    {
        #region Private Variables
        int subjectId;
        int verseId;
        int parentSubject;
        string subjectName;
        string subjectStatement;
        #endregion
        #region public Variables
        /// <summary>
        /// The five-argument constructor is the only one that sets the parent subject; the other
        /// constructors leave it at 0 unless this setter is used.
        /// </summary>
        public int ParentSubject
        {
            get { return parentSubject; }
            set { parentSubject = value; }
        }
        #endregion
        #region Constructors
        public Subject(int subjectId,int verseId, string subjectName, string subjectStatement,int parentSubject)
        {
            this.subjectId = subjectId;
            this.subjectName = subjectName;
            this.verseId = verseId;
            this.subjectStatement = subjectStatement;
            this.parentSubject = parentSubject;
        }
        public Subject(int subjectId, int verseId, string subjectName, string subjectStatement)
        {
            this.subjectId = subjectId;
            this.subjectName = subjectName;
            this.verseId = verseId;
            this.subjectStatement = subjectStatement;
            
        }
        public Subject(int subjectId,string subjectName)
        {
            this.subjectId = subjectId;
            this.subjectName = subjectName;
        }
        /// <summary>
        /// Leaves every field at its default so the properties can be set afterwards.
        /// </summary>
        public Subject()
        {
            
        }
        #endregion
        #region Properties
        public int SubjectId
        {
            get { return subjectId; }
            set { subjectId = value; }
        }
        public int VerseId
        {
            get { return verseId; }
            set { verseId = value; }
        }
        public string SubjectName
        {
            get { return subjectName; }
            set { subjectName = value; }
        }
        public string SubjectStatement
        {
            get { return subjectStatement; }
            set { subjectStatement = value; }
        }
        #endregion
    }
}
