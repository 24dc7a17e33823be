/*
 * Lets the current user create, read, search, update and delete notes through UserNotesManager,
 * building a new manager for each call. User-scoped calls take the user id from
 * UserSettings.Default at call time. Write methods catch exceptions from the manager call and
 * return a code instead: 0 means failure. Updates and deletes return 1 on success, while Create
 * passes back the manager's result.
 */
using System;
using System.Collections.Generic;
using Quran.Data;
using Quran.Data.Bll;

namespace Quran.Api
{
    public class UserNote
    {
        public int Create(string text,string location,string type) {
            UserNotes un = new UserNotes();
            un.Text = text;
            un.Location = location;
            // NoteTime uses DateTime.Now, so stored times are in the server's local time zone;
            // Update restamps the note the same way.
            un.NoteTime = DateTime.Now;
            un.UserId = UserSettings.Default.UserId;
            un.type = type;
            try
            {
                return new UserNotesManager().Create(un);
            }
            catch
            {
                // The catch has no filter, so any failure, including database errors, yields 0 and
                // the exception is discarded.
                return 0;
            }
        }

        public UserNoteList GetAllNotes() {
            return new UserNotesManager().GetAllNotes(UserSettings.Default.UserId);
        }

        public UserNoteList Search(string text,string type,string location) {
            return new UserNotesManager().Search(UserSettings.Default.UserId,text,type,location);
        }
        public UserNoteList GetNotesByLocation(string location) {
            return new UserNotesManager().GetNotesByLocation(UserSettings.Default.UserId,location);
        }
        public UserNotes GetNoteByNoteId(int noteId) {
            return new UserNotesManager().GetNoteByNoteId(noteId);
        }

        public int Update(int note_id, string text,string type)
        {
            // The note is fetched outside the try, so an exception from this lookup reaches the
            // caller instead of becoming 0. The existing note keeps its location and user id.
            UserNotes un = new UserNotesManager().GetNoteByNoteId(note_id);
            un.Text = text;
            un.NoteTime = DateTime.Now;
            un.type = type;
            try
            {
                new UserNotesManager().Update(un);
                return 1;
            }
            catch
            {
                return 0;
            }
            
        }
        public int DeleteOneNote(int noteId) {
            try
            {
                new UserNotesManager().DeleteOneNote(noteId);
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        public int DeleteAllLocationNotes(string location) {
            try
            {
                new UserNotesManager().DeleteAllLocationNotes(UserSettings.Default.UserId, location);
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        public int DeleteAllNotes() {
             try
            {
                new UserNotesManager().DeleteAllNotes(UserSettings.Default.UserId);
                return 1;
            }
            catch
            {
                return 0;
            }
            
        }

        public List<string> GetNoteLocations() {
            return new UserNotesManager().GetNoteLocations();
        }
    }
}
