/*
 * Wraps the user_notes stored procedures: creating and updating a note, reading notes by user,
 * location, id or text, deleting them, and listing the locations in use. Each method builds a
 * command on the one connection the instance got from SqlConnectionFactory, opens it, runs a
 * single procedure and closes it in a finally. Nothing stays open between calls, but two calls on
 * the same instance at once would try to open a connection that is already open. Every read method
 * maps the same six-column row into UserNotes, and every write method returns the count that
 * ExecuteNonQuery reports.
 */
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

        /// <summary>
        /// Sends the note's user, text, location, time and type. NoteId is not sent and no new id
        /// is read back, so the passed note keeps whatever NoteId it had. The result is the
        /// affected-row count, which is -1 if the procedure turns row counts off.
        /// </summary>
        public int Create(UserNotes note)
        {
            SqlCommand cmd = new SqlCommand("user_notes_create", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(note.UserId);
            cmd.Parameters.Add("@text", SqlDbType.NVarChar).Value = new SqlString(note.Text);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(note.Location);
            // A NoteTime outside the range of the SQL datetime type, such as DateTime.MinValue,
            // makes the SqlDateTime constructor throw before any connection is opened.
            cmd.Parameters.Add("@note_time", SqlDbType.DateTime).Value = new SqlDateTime(note.NoteTime);
            cmd.Parameters.Add("@type", SqlDbType.NVarChar).Value = new SqlString(note.type);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Identifies the note by NoteId only and sends no user id or location, so this call cannot
        /// move a note or change its owner. A return of 0 means no row matched, when row counts are
        /// on.
        /// </summary>
        public int Update(UserNotes note)
        {
            SqlCommand cmd = new SqlCommand("user_notes_update", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@note_id", SqlDbType.Int).Value = new SqlInt32(note.NoteId);
            cmd.Parameters.Add("@text", SqlDbType.NVarChar).Value = new SqlString(note.Text);
            cmd.Parameters.Add("@note_time", SqlDbType.DateTime).Value = new SqlDateTime(note.NoteTime);
            cmd.Parameters.Add("@type", SqlDbType.NVarChar).Value = new SqlString(note.type);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        public UserNoteList GetAllNotes(Guid userId)
        {
            UserNoteList notes = new UserNoteList();
            SqlCommand cmd = new SqlCommand("user_notes_getAll", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                // The reader is disposed by its using block before the finally closes the
                // connection, even if a cast throws partway through the rows.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 0 is the note id and column 1 the user id, but the UserNotes
                        // constructor takes the user id first, so the indexes appear swapped.
                        // Columns 2 to 4 must be non-NULL for their casts, and column 5 is the
                        // only one that goes through TypeConverter.GetNullableString instead of a
                        // direct cast.
                        notes.Add(new UserNotes((Guid)reader[1], (int)reader[0], (string)reader[2], (string)reader[3], (DateTime)reader[4],
                            TypeConverter.GetNullableString(reader[5])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return notes;
        }

        public UserNoteList GetNotesByLocation(Guid userId, string location)
        {
            UserNoteList notes = new UserNoteList();
            SqlCommand cmd = new SqlCommand("user_notes_getByLocation", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(location);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Same row mapping as GetAllNotes; only the procedure and the added
                        // location filter differ.
                        notes.Add(new UserNotes((Guid)reader[1], (int)reader[0], (string)reader[2], (string)reader[3], (DateTime)reader[4],
                            TypeConverter.GetNullableString(reader[5])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return notes;
        }

        /// <summary>
        /// Returns the note, or null when there is no note with that id.
        /// </summary>
        public UserNotes GetNoteByNoteId(int noteId)
        {
            // Stays null when the reader yields no rows. If several rows came back, the loop would
            // overwrite note each time and the last row would be returned.
            UserNotes note = null;
            SqlCommand cmd = new SqlCommand("user_notes_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@note_id", SqlDbType.Int).Value = new SqlInt32(noteId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        note = new UserNotes((Guid)reader[1], (int)reader[0], (string)reader[2], (string)reader[3], (DateTime)reader[4],
                            TypeConverter.GetNullableString(reader[5]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return note;
        }

        /// <summary>
        /// Deletes by note id; the return value is ExecuteNonQuery's affected-row count, so 0 means
        /// there was no such note when row counts are on.
        /// </summary>
        public int DeleteOneNote(int noteId)
        {
            SqlCommand cmd = new SqlCommand("user_notes_delete", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@note_id", SqlDbType.Int).Value = new SqlInt32(noteId);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Removes one user's notes at a single location and leaves that user's other locations;
        /// DeleteAllNotes removes them all.
        /// </summary>
        public int DeleteAllLocationNotes(Guid userId, string location)
        {
            SqlCommand cmd = new SqlCommand("user_notes_deleteByLocation", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(location);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        public int DeleteAllNotes(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("user_notes_deleteAll", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Notes of the user whose text contains text; type and location, where given, must match.
        /// </summary>
        public UserNoteList Search(Guid userId, string text, string type, string location)
        {
            UserNoteList notes = new UserNoteList();
            SqlCommand cmd = new SqlCommand("user_notes_search", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            // All four values are sent exactly as given, so the matching itself happens in
            // user_notes_search. Rows are mapped exactly as in GetAllNotes.
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@text", SqlDbType.NVarChar).Value = new SqlString(text);
            cmd.Parameters.Add("@type", SqlDbType.NVarChar).Value = new SqlString(type);
            cmd.Parameters.Add("@location", SqlDbType.NVarChar).Value = new SqlString(location);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        notes.Add(new UserNotes((Guid)reader[1], (int)reader[0], (string)reader[2], (string)reader[3], (DateTime)reader[4],
                            TypeConverter.GetNullableString(reader[5])));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return notes;
        }

        /// <summary>
        /// Every location that has notes.
        /// </summary>
        public List<string> GetNoteLocations()
        {
            // Unlike the other reads, this one passes no user id. Rows are added in the order
            // returned, with no de-duplication here.
            List<string> locations = new List<string>();
            SqlCommand cmd = new SqlCommand("user_notes_getLocations", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 0 is cast straight to string, so a NULL location would throw.
                        locations.Add((string)reader[0]);
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return locations;
        }
    }
}
