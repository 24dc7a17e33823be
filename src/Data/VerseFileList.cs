using System.Collections.Generic;

namespace Quran.Data {
	/// <summary>
	/// Represents a list of <see cref="VerseFile"/>.
	/// </summary>
	public class VerseFileList : List<VerseFile> {
		#region Constructors
		public VerseFileList() {
		}

		/// <summary>
		/// capacity only presizes storage. A negative value throws ArgumentOutOfRangeException.
		/// </summary>
		public VerseFileList(int capacity) : base(capacity) {
		}
		#endregion
	}
}
