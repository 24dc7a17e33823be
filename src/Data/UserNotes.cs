/*
 * Holds one user note with its text, location, time and type, and has one constructor taking the
 * time as a DateTime and another taking it as the string kept in NoteTimePersian.
 */
using System;

namespace Quran.Data
{
    public class UserNotes
    {
        private int noteId; private Guid userId;
        private string text;
        private string location;
        private DateTime noteTime;
        private string noteTimePersian;
        /// <summary>
        /// Leaves every field at its default, with neither time form set.
        /// </summary>
        public UserNotes() { }
        /// <summary>
        /// Leaves noteTimePersian null, while the other constructor leaves noteTime at
        /// DateTime.MinValue, so only one time form is ever set by a constructor.
        /// </summary>
        public UserNotes(Guid userId, int noteId, string text, string location, DateTime noteTime,string type)
        {
            this.noteId = noteId;
            this.userId = userId;
            this.text = text;
            this.location = location;
            this.noteTime = noteTime;
            this.type = type;
        }

        public UserNotes(Guid userId, int noteId, string text, string location, string noteTimePersian,string type)
        {
            this.noteId = noteId;
            this.userId = userId;
            this.text = text;
            this.location = location;
            this.noteTimePersian = noteTimePersian;
            this.type = type;
        }
        public int NoteId
        {
            get { return noteId; }
            set { noteId = value; }
        }
        public Guid UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        public DateTime NoteTime
        {
            get { return noteTime; }
            set { noteTime = value; }
        }
        public string NoteTimePersian
        {
            get { return noteTimePersian; }
            set { noteTimePersian = value; }
        }

        /// <summary>
        /// Backing field for the lower-case type property, set by both constructors.
        /// </summary>
        private string noteType;

        public string type
        {
            get { return noteType; }
            set { noteType = value; }
        }
    }
}
