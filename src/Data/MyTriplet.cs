#region Using Directives

using System;
using System.Xml.Serialization;
#endregion

namespace Quran.Data {
	/// <summary>
	/// Represents a stronglye typed triplet.
	/// </summary>
	/// <typeparam name="T1">First type </typeparam>
	/// <typeparam name="T2">Second type</typeparam>
	/// <typeparam name="T3">Third type</typeparam>
	[Serializable]
	[XmlType(TypeName = "MyTriplet")]
	public class MyTriplet<T1,T2,T3> {
		#region Fields
		/// <summary>
		/// The XmlType attribute fixes the XML name as MyTriplet whatever the type arguments are.
		/// </summary>
		private T1 first;
		private T2 second;
		private T3 third;
		#endregion

		#region Constructors
		/// <summary>
		/// Fields start at default(T): null for reference types and zero for numeric ones.
		/// </summary>
		public MyTriplet() {
		}
		#endregion

		#region Properties
		public T1 First {
			get { return first; }
			set { first = value; }
		}

		public T2 Second {
			get { return second; }
			set { second = value; }
		}

		public T3 Third {
			get { return third; }
			set { third = value; }
		}
		#endregion
	}
}
