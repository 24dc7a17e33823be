/*
 * Gives List<Story> its own type name and adds only constructors.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class StoryList : List<Story>
    {
        public StoryList()
        {

        }

        public StoryList(int capacity) : base(capacity) { }
    }
}
