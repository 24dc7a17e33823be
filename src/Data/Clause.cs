/*
 * Plain data holder for a clause: its id, text, meaning, WordList and VerseInf string. The
 * constructors fill different subsets of these, and the properties read and write each field
 * directly. Fields a constructor does not take keep their defaults: null for the strings and word
 * list, and 0 for the id.
 */
using System;

namespace Quran.Data {
	/// <summary>
	/// Represents a clause in <see cref="Quran"/>.
	/// </summary>
	public class Clause {
		#region Fields
		private string text;
		private string meaning;
		private Int32 clauseId;
		private WordList wl;
        private string verseInf;
		#endregion
		#region Constructors
		/// <summary>
		/// Leaves every field at its default until the properties are set.
		/// </summary>
		public Clause() {
		}

        public Clause(Int32 clauseId, string text, string meaning) {
            this.clauseId= clauseId;
            this.text = text;
            this.meaning = meaning;
        }

        /// <summary>
        /// Leaves Meaning and VerseInf null.
        /// </summary>
        public Clause(Int32 clauseId, string text, WordList wl) {
            this.clauseId= clauseId;
            this.text = text;
            this.wl = wl;
        }

		public Clause(Int32 clauseId, string text, string meaning, WordList wl) {
            this.clauseId = clauseId;
            this.text = text;
			this.meaning = meaning;
			this.wl = wl;
		}

        /// <summary>
        /// The only constructor that sets VerseInf.
        /// </summary>
        public Clause(Int32 clauseId, string text, string meaning, WordList wl,string verseInf)
        {
            this.clauseId = clauseId;
            this.text = text;
            this.meaning = meaning;
            this.wl = wl;
            this.verseInf = verseInf;
        }
		#endregion
		#region Properties
		public Int32 ClauseId {
			get { return clauseId; }
			set { clauseId = value; }
		}

		/// <summary>
		/// Text of this clause.
		/// </summary>
		public string Text {
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Meaning of this clause in Persian.
		/// </summary>
		public string Meaning {
			get { return meaning; }
			set { meaning = value; }
		}

		/// <summary>
		/// <see cref="WordList" /> of this clause.
		/// </summary>
		public WordList Words {
			get { return wl; }
			set { wl = value; }
		}
		public string VerseInf
		{
			get { return verseInf; }
			set { verseInf = value; }
		}
		#endregion
	}
}
