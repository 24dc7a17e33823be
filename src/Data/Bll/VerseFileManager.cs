/*
 * Business-layer wrapper over VerseFileDal. The constructor creates one data-access object, and
 * every method forwards its arguments to the DAL method of the same name and returns the result.
 * Lookups cover files for a single verse, a whole chapter or a joza, with or without a ghariId,
 * plus listings of gharis and tartil files.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Quran.Data.Dal.SqlServer;

#endregion

namespace Quran.Data.Bll {
	/// <summary>
	/// Manages verse file in application.
	/// </summary>
	public class VerseFileManager {
		#region Fields
		private VerseFileDal dal;
		#endregion

		#region Constructors
		public VerseFileManager() {
			dal = new VerseFileDal();
		}
		#endregion

		#region Selecting
		/// <summary>
		/// Pass a ghariId to get one VerseFile; the overload without it returns a VerseFileList for
		/// the verse and type.
		/// </summary>
		public VerseFile Get(Int32 verseId, Int32 ghariId, FileType type)
        {
			return dal.Get( verseId,  ghariId, type);
		}

		public VerseFileList Get(Int32 verseId, FileType type)
        {
			return dal.Get(verseId, type);
		}

        public ChapterFiles GetChapterFileForGhari(int chapterId, int ghariId,FileType type) {
            return dal.GetChapterFileForGhari(chapterId,ghariId,type);
        }

        public ChapterFileList GetAllChapterFilesForChapter (int chapterId,FileType type) {
            return dal.GetAllChapterFilesForChapter(chapterId,type);
        }

        public JozaFiles GetJozaFileForGhari(int jozaId,int ghariId,FileType type) {
            return dal.GetJozaFileForGhari(jozaId,ghariId,type);
        }

        public JozaFileList GetJozaFileForAllJoza(int jozaId, FileType type) {
            return dal.GetJozaFileForAllJoza(jozaId, type);
        }
        
		#endregion

        public List<Ghari> GetAllForChapterGharies() {
            return dal.GetAllForChapterGharies();
        }

        public ChapterFileList GetAllChaptersForGhari(int ghariId) {
            return dal.GetAllChaptersForGhari(ghariId);
        }

        public GhariList GetAllGhaiesForTartiles() {
            return dal.GetAllGhaiesForTartiles();
        }

        public TartilFileList GetTartilsForGhari(int ghariId) {
            return dal.GetTartilsForGhari(ghariId);
        }
    }
}
