using System;

namespace Quran.Data {
	/// <summary>
	/// Represent an audio or video file for a specific <see cref="Verse"/>.
	/// This file can be audio or video.
	/// </summary>
	public class VerseFile {
		#region Fields
		private Int32 verseId;
		private Guid fileId;
		private Ghari ghari;
        private FileType type;
        #endregion
		#region Constructors
		/// <summary>
		/// Leaves ghari null and verseId zero, and Type takes the enum's default value.
		/// </summary>
		public VerseFile() {
		}

        /// <summary>
        /// fileId comes first here, although verseId is the first field. Keep the argument order in
        /// mind when calling.
        /// </summary>
        public VerseFile(Guid fileId, Int32 verseId, Ghari ghari, FileType type)
        {
            this.type = type;
			this.verseId = verseId;
			this.fileId = fileId;
            this.ghari = ghari;
		}
		#endregion
        #region Properties
        public FileType Type
        {
            get { return type; }
            set { type = value; }
        }

		/// <summary>
		/// Verse id this file belongs to.
		/// </summary>
		public Int32 VerseId {
			get { return verseId; }
			set { verseId = value; }
		}

		/// <summary>
		/// Unique id for this file.
		/// </summary>
		public Guid FileId {
			get { return fileId; }
			set { fileId = value; }
		}

		/// <summary>
		/// A <see cref="Ghari" /> object that shows who is the voice in this file.
		/// </summary>
		public Ghari Ghari {
			get { return ghari; }
			set { ghari = value; }
		}
		#endregion
	}
}
