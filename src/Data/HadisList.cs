using System.Collections.Generic;

namespace Quran.Data {
	/// <summary>
	/// Represents a list of <see cref="Hadis"/> objects.
	/// </summary>
    public class HadisList : List<Hadis> {
		#region Constructors
		public HadisList() {
		}

		/// <summary>
		/// capacity only presizes storage. A negative value throws ArgumentOutOfRangeException.
		/// </summary>
		public HadisList(int capacity) : base(capacity) {
		}
		#endregion
	}
}
