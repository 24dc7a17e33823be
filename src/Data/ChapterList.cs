/*
 * A list of Chapter objects, with an optional initial capacity.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class ChapterList : List<Chapter>
	{
		public ChapterList() : base() { }
		public ChapterList(int capacity) : base(capacity) { }
	}
}
