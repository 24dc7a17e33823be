using System.Collections.Generic;

namespace Quran.Data {
	/// <summary>
	/// Represents a list of <see cref="Tafsir"/> objects.
	/// </summary>
	public class TafsirList : List<Tafsir> {
		#region Constructors
		public TafsirList() {
		}

		/// <summary>
		/// capacity only presizes storage. A negative value throws ArgumentOutOfRangeException.
		/// </summary>
		public TafsirList(int capacity) : base(capacity) {
		}
		#endregion
	}
}
