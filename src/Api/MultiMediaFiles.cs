using System.Collections.Generic;
using Quran.Data.Bll;
using Quran.Data;

namespace Quran.Api
{
    /// <summary>
    /// Provides API for getting the various multimedia content of the chapters and tartils.
    /// </summary>
    public class MultiMediaFiles
    {

        /// <summary>
        /// Gets the multimedia content of a specific ghari and chapter.
        /// </summary>
        /// <param name="chapterId">The chapter id of the required multimedia content.</param>
        /// <param name="ghariId">The ghari id of the required multimedia content.</param>
        /// <param name="type">The multimedia content file type.</param>
        /// <returns></returns>
        public ChapterFiles GetChapterFileForGhari(int chapterId, int ghariId, FileType type)
        {
            return new VerseFileManager().GetChapterFileForGhari(chapterId, ghariId, type);
        }


        /// <summary>
        /// Gets all the multimedia content of a specific chapter.
        /// </summary>
        /// <param name="chapterId">id of the chapter</param>
        /// <param name="type">type of the file to get the multimedia of.</param>
        /// <returns></returns>
        public ChapterFileList GetAllChapterFilesForChapter(int chapterId, FileType type)
        {
            return new VerseFileManager().GetAllChapterFilesForChapter(chapterId, type);
        }

        /// <summary>
        /// Gets the multimedia content of a specific ghari and joza.
        /// </summary>
        /// <param name="jozaId">The joza id of the required multimedia content.</param>
        /// <param name="ghariId">The ghari id of the required multimedia content.</param>
        /// <param name="type">The multimedia content file type.</param>
        /// <returns></returns>
        public JozaFiles GetJozaFileForGhari(int jozaId, int ghariId, FileType type)
        {
            return new VerseFileManager().GetJozaFileForGhari(jozaId, ghariId, type);
        }

        /// <summary>
        /// Gets all the multimedia content of a specific joza.
        /// </summary>
        /// <param name="jozaId">id of the joza</param>
        /// <param name="type">type of the file to get the multimedia of.</param>
        /// <returns></returns>
        public JozaFileList GetJozaFileForAllJoza(int jozaId, FileType type)
        {
            return new VerseFileManager().GetJozaFileForAllJoza(jozaId, type);

        }

        /// <summary>
        /// Gets all the ghaaris that have callec chapters.
        /// </summary>
        /// <returns></returns>
        public List<Ghari> GetAllForChapterGharies()
        {
            return new VerseFileManager().GetAllForChapterGharies();
        }

        /// <summary>
        /// Gets all the multimedia content of chapters for a specific ghari.
        /// </summary>
        /// <param name="ghariId">the ghari id to get the multimedia content of.</param>
        /// <returns></returns>
        public ChapterFileList GetAllChaptersForGhari(int ghariId)
        {
            return new VerseFileManager().GetAllChaptersForGhari(ghariId);
        }

        /// <summary>
        /// Gets all the ghaaris that have called Tarteels.
        /// </summary>
        /// <returns></returns>
        public GhariList GetAllGhaiesForTartiles()
        {
            return new VerseFileManager().GetAllGhaiesForTartiles();
        }

        /// <summary>
        /// Gets all the multimedia content of Tartiles for a specific ghari.
        /// </summary>
        /// <param name="ghariId">the ghari id to get the multimedia content of.</param>
        /// <returns></returns>
        public TartilFileList GetTartilsForGhari(int ghariId)
        {
            return new VerseFileManager().GetTartilsForGhari(ghariId);
        }
    }
}
