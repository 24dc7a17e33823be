using System;

namespace Quran.Data {
	/// <summary>
	/// Represents correlation between verb terms and noun terms.
	/// </summary>
	public class SarfCorrelation {
		#region Fields
		private Sarf sarf1;
		private Sarf sarf2;
		private Int32 id;
		private Int32 score;
		#endregion
		#region Constructors
		public SarfCorrelation() {
		}

		/// <summary>
		/// The argument order is id, sarf1, sarf2, score. The id is exposed as CorrelationID.
		/// </summary>
		public SarfCorrelation(Int32 id, Sarf sarf1, Sarf sarf2, Int32 score) {
			this.id = id;
			this.sarf1 = sarf1;
			this.sarf2 = sarf2;
			this.score = score;
		}
		#endregion
		#region Properties
		public Int32 CorrelationID {
			get { return id; }
			set { id = value; }
		}

		public Sarf Sarf1 {
			get { return sarf1; }
			set { sarf1 = value; }
		}


		public Sarf Sarf2 {
			get { return sarf2; }
			set { sarf2 = value; }
		}

		/// <summary>
		/// This property is a zero or one value. If the value is one this correlation is based on the Verb, if the value is zero
		/// this correlation is based on noun.
		/// </summary>
		public Int32 Score {
			// The setter stores any Int32 as given. The zero-or-one range is not checked here.
			get { return score; }
			set { score = value; }
		}
		#endregion
	}
}
