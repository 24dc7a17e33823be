#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Quran.Data {
	/// <summary>
	/// Represents a list of <see cref="MyTriplet"/> objects.
	/// </summary>
	[Serializable]
	public class MyTripletList : List<MyTriplet<object,object,object>>
    {
		#region Constructors
		/// <summary>
		/// All three slots are typed as object, so value types are boxed and need casts when read.
		/// </summary>
		public MyTripletList() {
		}

		public MyTripletList(int capacity) : base(capacity) {
		}
		#endregion
	}
}
