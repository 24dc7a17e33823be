using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    public class UserNotesDal
    {
        private SqlConnection connection;

        public UserNotesDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        public int Create(UserNotes note)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("user_notes_create", connection, "@uid", note.UserId);
            cmd.Parameters.Add("@text", SqlDbType.NVarChar).Value = new SqlString(note.Text);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(note.Location);
            cmd.Parameters.Add("@note_time", SqlDbType.DateTime).Value = new SqlDateTime(note.NoteTime);
            cmd.Parameters.Add("@type", SqlDbType.NVarChar).Value = new SqlString(note.type);
            return DalHelper.Execute(cmd);
        }

        public int Update(UserNotes note)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("user_notes_update", connection, "@note_id", note.NoteId);
            cmd.Parameters.Add("@text", SqlDbType.NVarChar).Value = new SqlString(note.Text);
            cmd.Parameters.Add("@note_time", SqlDbType.DateTime).Value = new SqlDateTime(note.NoteTime);
            cmd.Parameters.Add("@type", SqlDbType.NVarChar).Value = new SqlString(note.type);
            return DalHelper.Execute(cmd);
        }

        public UserNoteList GetAllNotes(Guid userId)
        {
            return ReadNotes(DalHelper.StoredProcedure("user_notes_getAll", connection, "@uid", userId));
        }

        public UserNoteList GetNotesByLocation(Guid userId, string location)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("user_notes_getByLocation", connection, "@uid", userId);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(location);
            return ReadNotes(cmd);
        }

        /// <summary>
        /// Returns the note, or null when there is no note with that id.
        /// </summary>
        public UserNotes GetNoteByNoteId(int noteId)
        {
            UserNoteList notes = ReadNotes(DalHelper.StoredProcedure("user_notes_get", connection, "@note_id", noteId));
            return DalHelper.Last(notes);
        }

        public int DeleteOneNote(int noteId)
        {
            return DalHelper.Execute(DalHelper.StoredProcedure("user_notes_delete", connection, "@note_id", noteId));
        }

        public int DeleteAllLocationNotes(Guid userId, string location)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("user_notes_deleteByLocation", connection, "@uid", userId);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(location);
            return DalHelper.Execute(cmd);
        }

        public int DeleteAllNotes(Guid userId)
        {
            return DalHelper.Execute(DalHelper.StoredProcedure("user_notes_deleteAll", connection, "@uid", userId));
        }

        /// <summary>
        /// Notes of the user whose text contains text; type and location, where given, must match.
        /// </summary>
        public UserNoteList Search(Guid userId, string text, string type, string location)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("user_notes_search", connection, "@uid", userId);
            cmd.Parameters.Add("@text", SqlDbType.NVarChar).Value = new SqlString(text);
            cmd.Parameters.Add("@type", SqlDbType.NVarChar).Value = new SqlString(type);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(location);
            return ReadNotes(cmd);
        }

        /// <summary>
        /// Every location that has notes.
        /// </summary>
        public List<string> GetNoteLocations()
        {
            List<string> locations = new List<string>();
            DalHelper.Read(DalHelper.StoredProcedure("user_notes_getLocations", connection), reader => locations.Add((string)reader[0]));
            return locations;
        }

        private UserNoteList ReadNotes(SqlCommand cmd)
        {
            UserNoteList notes = new UserNoteList();
            DalHelper.Read(cmd, reader => notes.Add(new UserNotes((Guid)reader[1], (int)reader[0], (string)reader[2],
                (string)reader[3], (DateTime)reader[4], TypeConverter.GetNullableString(reader[5]))));
            return notes;
        }
    }
}
