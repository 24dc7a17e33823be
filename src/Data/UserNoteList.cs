/*
 * List of UserNotes objects, with an optional initial capacity that only presizes storage.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class UserNoteList : List<UserNotes>
    {
        public UserNoteList()
            : base()
        {
        }
        public UserNoteList(int capacity)
            : base(capacity)
        {
        }

    }
}
