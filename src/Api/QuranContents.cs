/*
 * Gives callers one facade over the Quran data managers. Each method builds a fresh VerseManager,
 * TafsirManager, VerseFileManager, ClauseManager or WordManager and returns what it gives; in one
 * case only a property of it is returned. No manager instance is kept between calls, so the
 * methods can be called in any order. The only call that depends on the user is the page lookup,
 * which reads the current user id from UserSettings at call time.
 */
using System;
using System.Linq;
using Quran.Data;
using Quran.Data.Bll;
using Quran.Security;

namespace Quran.Api
{
    /// <summary>
    /// Provides methods for getting Quran information, including pages and verses, from database.
    /// </summary>
    public class QuranContents : UserSpecificClassBase
    {
        /// <summary>
        /// Captured once from UserSettings when the object is built.
        /// </summary>
        private Guid userId;
        public QuranContents()
        {
            this.userId = UserSettings.Default.UserId;
        }
        /// <summary>
        /// Passes the current user's id with the page number, so the page is fetched for whoever
        /// UserSettings names at the moment of the call, not when this object was built.
        /// </summary>
        public ChapterList GetPageVersesWithWords(int pageNumber)
        {
            VerseManager vm = new VerseManager();
            return vm.GetPageWithWords(UserSettings.Default.UserId, pageNumber);
        }

        /// <summary>
        /// Returns one tafsir of a verse from a single book; GetAllTafsirsForVerse below returns a
        /// list for the verse with no book filter.
        /// </summary>
        public Tafsir GetTafsirFromBook(int verseId,int bookId)
        {
            TafsirManager tm = new TafsirManager();
            return tm.GetFromBook(verseId, bookId);
        }

        public TafsirList GetAllTafsirsForVerse(int verseId)
        {
            TafsirManager tm = new TafsirManager();
            return tm.GetAllForVerse(verseId);
        }

        /// <summary>
        /// With a ghariId the manager returns a single VerseFile; the overload below omits it and
        /// returns a VerseFileList for the verse and file type.
        /// </summary>
        public VerseFile GetVerseFile(int verseId, int ghariId, FileType type)
        {
            VerseFileManager vfm = new VerseFileManager();
            return vfm.Get(verseId, ghariId, type);
        }

        public VerseFileList GetVerseFiles(int verseId, FileType type)
        {
            VerseFileManager vfm = new VerseFileManager();
            return vfm.Get(verseId, type);
        }

        public PoemList GetPoemsForVerses(int versId)
        {
            VerseManager vm = new VerseManager();
            return vm.GetPoemsForVerses(versId);
        }

        public HadisList GetHadisForVerses(int versId) {
            VerseManager vm = new VerseManager();
            return vm.GetHadisForVerses(versId);
        }

        public SubjectList GetSubjectForVerses(int versId) {
            VerseManager vm = new VerseManager();
            return vm.GetSubjectForVerses(versId);
        }
        public SubjectList GetAllSubject() {
            VerseManager vm = new VerseManager();
            return vm.GetAllSubject();
        }

        /// <summary>
        /// Passes both ids to VerseManager.GetParentSubjectForVerses and returns the single Subject
        /// it gives.
        /// </summary>
        public Quran.Data.Subject GetParentSubjectForVerse(int versId, int parentId) {
            VerseManager vm = new VerseManager();
            return vm.GetParentSubjectForVerses(versId, parentId);
        }

        public ChapterList GetAllChapters() {
            VerseManager vm = new VerseManager();
            return vm.GetAllChapters();
        }

        public VerseTranlations GetForTranslator(int verseId, int translatorId) {
            VerseManager vm = new VerseManager();
            return vm.GetForTranslator(verseId, translatorId);
        }

        /// <summary>
        /// Converts a verse's VerseInf string to its numeric id; GetVerseInfFromVerseId does the
        /// reverse.
        /// </summary>
        public int GetVerseIdFromVerseInf(string inf)
        {
            VerseManager vm = new VerseManager();
            return vm.GetVerseIdFromVerseInf(inf);
        }

        /// <summary>
        /// Loads the whole Verse through GetVerse and returns only its VerseInf string.
        /// </summary>
        public string GetVerseInfFromVerseId(int id)
        {
            VerseManager vm = new VerseManager();
            return vm.GetVerse(id).VerseInf;
        }
        /// <summary>
        /// The GetAllChaptersFor methods each return a ChapterList from a separate VerseManager
        /// query, one each for hadis, stories, poems and shaan.
        /// </summary>
        public ChapterList GetAllChaptersForHadis()
        {
            VerseManager vm = new VerseManager();
            return vm.GetAllChaptersForHadis();
        }

        public StoryList GetStoryForVerses(int verseId)
        {
            VerseManager vm = new VerseManager();
            return vm.GetStoryForVerses(verseId);
        }

        public ChapterList GetAllChaptersForStories()
        {
            VerseManager vm = new VerseManager();
                return vm.GetAllChaptersForStories();
        }

        public ChapterList GetAllChaptersForPoems()
        {
            VerseManager vm = new VerseManager();
            return vm.GetAllChaptersForPoems();
        }

        public ChapterList GetAllChaptersForShaan()
        {
            VerseManager vm = new VerseManager();
            return vm.GetAllChaptersForShaan();
        }

        public Shaan GetVerseShaan(int verseId) {
            VerseManager vm = new VerseManager();
            return vm.GetVerseShaan(verseId);
        }

        /// <summary>
        /// Takes a lesson id, not a verse id, and returns that lesson's clauses with their words
        /// and nahv data from ClauseManager.
        /// </summary>
        public ClauseList GetClauseWithWordsAndNahvs(int lesson_id)
        {
            ClauseManager cm = new ClauseManager();
            return cm.GetClauseWithWordsAndNahvs(lesson_id);
        }

        public Quran.Data.Verse GetVerse(int verseId)
        {
            VerseManager vm = new VerseManager();
            return vm.GetVerse(verseId);
        }

        /// <summary>
        /// The subject id is passed as a string here, unlike the int ids the other methods of this
        /// class take.
        /// </summary>
        public VerseList GetAllVersesForSubject(string subjectId)
        {
            VerseManager vm = new VerseManager();
            return vm.GetAllVersesForSubject(subjectId);
        }

        /// <summary>
        /// Word grammar lookups go to WordManager: this one returns the nahv roles for a word id,
        /// and GetWordSarfRoles returns the sarf roles.
        /// </summary>
        public  NahvList GetWordNahvRoles  (int id)
        {
            WordManager wm = new WordManager();
            return wm.GetWordNahvRoles(id);
        }

        public SarfRoleList GetWordSarfRoles(int wordId) {
            WordManager wm = new WordManager();
            return wm.GetWordSarfRoles(wordId);
        }
    }
}
