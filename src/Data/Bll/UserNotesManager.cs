/*
 * Passes user-note operations straight through to UserNotesDal and returns its results unchanged.
 * Create, Update and the three read methods share the UserNotesDal built in the constructor. The
 * delete, search and location methods each build a fresh UserNotesDal for the one call. Notes are
 * addressed by note id, or by user id optionally narrowed by a location string.
 */
using System;
using System.Collections.Generic;
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    public class UserNotesManager
    {
        UserNotesDal Dal;

        public UserNotesManager()
        {
            this.Dal = new UserNotesDal();
        }

        public int Create(UserNotes userNotes)
        {
            return Dal.Create(userNotes);
        }

        public int Update(UserNotes userNotes)
        {
            return Dal.Update(userNotes);
        }

        public UserNoteList GetAllNotes(Guid userId)
        {
            return Dal.GetAllNotes(userId);
        }

        public UserNoteList GetNotesByLocation(Guid userId, string location)
        {
            return Dal.GetNotesByLocation(userId, location);
        }

        public UserNotes GetNoteByNoteId(int noteId)
        {
            return Dal.GetNoteByNoteId(noteId);
        }

        public void DeleteOneNote(int noteId)
        {
            UserNotesDal dal = new UserNotesDal();
            dal.DeleteOneNote(noteId);
        }

        public void DeleteAllLocationNotes(Guid userId, string location)
        {
            UserNotesDal dal = new UserNotesDal();
            dal.DeleteAllLocationNotes(userId, location);
        }

        public void DeleteAllNotes(Guid userId)
        {
            UserNotesDal dal = new UserNotesDal();
            dal.DeleteAllNotes(userId);
        }

        /// <summary>
        /// The text, type and location filters are forwarded as given, with no checks or defaults
        /// applied here.
        /// </summary>
        public UserNoteList Search(Guid userId, string text, string type, string location)
        {
            UserNotesDal dal = new UserNotesDal();
            return dal.Search(userId, text, type, location);
        }

        public List<string> GetNoteLocations()
        {
            UserNotesDal dal = new UserNotesDal();
            return dal.GetNoteLocations();
        }
    }
}
