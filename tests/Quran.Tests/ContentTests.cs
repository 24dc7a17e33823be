/*
 * Checks QuranContents, MultiMediaFiles and Training against a fixed data set. The data covers the
 * pages, chapters, verses and words of the text, plus commentaries, translations, poems, hadis,
 * stories, shaan, subjects, word grammar, recitation files and lessons. The asserts show the set
 * holds chapter 1 and chapters 90 to 114 without 96. Verse ids are counted through the whole
 * Quran, so 6222 is 112-1. The constructor logs in a fresh user before each test and creates the
 * QuranContents the tests share.
 */
using System;
using System.Linq;
using Quran.Api;
using Quran.Data;
using Xunit;

namespace Quran.Tests
{
    public class ContentTests
    {
        private readonly QuranContents contents;

        public ContentTests()
        {
            Library.Init();
            Library.LogInNewUser("secret1");
            contents = new QuranContents();
        }

        [Fact]
        public void ReadThePagesOfTheQuran()
        {
            // Page 1 holds only Al-Fatiha. A page yields one Chapter per chapter on it, each
            // carrying its verses with their words.
            Chapter fatiha = Assert.Single(contents.GetPageVersesWithWords(1));
            Assert.Equal("الفاتحة", fatiha.Name);
            Assert.Equal(ChapterType.Maki, fatiha.Type);
            // StartsOnPage is a string, so it is compared with "True".
            Assert.Equal("True", fatiha.StartsOnPage);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, fatiha.Verses.Select(v => v.VerseNumber));
            Verse first = fatiha.Verses[0];
            Assert.Equal("به نام خداوند رحمتگر مهربان", first.VerseTranslation);
            Assert.Equal(new[] { "بسم", "الله", "الرحمن", "الرحيم" }, first.Words.Select(w => w.WordText));
            // Within this verse, NewLine is set on the first word only.
            Assert.Equal(new[] { true, false, false, false }, first.Words.Select(w => w.NewLine));
            Word allah = first.Words[1];
            Assert.Equal("خدا", allah.Meaning);
            Assert.Equal(102, allah.Id);
            Assert.Equal("الله", allah.ParentSarf.SarfWord);
            Assert.Equal(7, allah.ParentSarf.Rank);
            // The new user has matched no sarfs yet, so the score is Settings.DefaultSarfScore.
            Assert.Equal(Settings.DefaultSarfScore, allah.ParentSarf.Score);

            ChapterList lastPage = contents.GetPageVersesWithWords(604);
            // The last page holds chapters 112 to 114 in chapter order, with all six verses of
            // 114.
            Assert.Equal(new[] { 112, 113, 114 }, lastPage.Select(c => c.ChapterId));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, lastPage[2].Verses.Select(v => v.VerseNumber));
            ChapterList page603 = contents.GetPageVersesWithWords(603);
            Assert.Equal(new[] { 109, 110, 111 }, page603.Select(c => c.ChapterId));
            // Of chapters 109 to 111, only 110 is Madani.
            Assert.Equal(110, page603.Single(c => c.Type == ChapterType.Madani).ChapterId);
            // Page 2 belongs to a chapter outside the data set, so the result is an empty list
            // rather than null.
            Assert.Empty(contents.GetPageVersesWithWords(2));
        }

        [Fact]
        public void ChaptersAndVerses()
        {
            ChapterList chapters = contents.GetAllChapters();
            // Chapter 1, then 90 to 114 without 96: 25 chapters in all.
            Assert.Equal(new[] { 1 }.Concat(Enumerable.Range(90, 25).Where(c => c != 96)), chapters.Select(c => c.ChapterId));
            Assert.Equal(ChapterType.Madani, chapters.Single(c => c.ChapterId == 110).Type);
            Assert.Equal(6, chapters.Single(c => c.ChapterId == 114).VersesCount);

            Assert.Equal("قل هو الله أحد", contents.GetVerse(6222).Text);
            Assert.Equal(6222, contents.GetVerseIdFromVerseInf("112-1"));
            Assert.Equal("112-1", contents.GetVerseInfFromVerseId(6222));
            // The subject ids are passed as one comma-separated string. Here the verses of
            // subjects 4 and 5 come back in verse order.
            Assert.Equal(new[] { "1-4", "113-1", "114-1" }, contents.GetAllVersesForSubject("4, 5").Select(v => v.VerseInf));
        }

        [Fact]
        public void AnUnknownVerseReferenceFails()
        {
            // GetVerse returns null for an unknown id, while both converters throw for an unknown
            // reference.
            Assert.Null(contents.GetVerse(99999));
            Assert.ThrowsAny<Exception>(() => contents.GetVerseIdFromVerseInf("115-1"));
            Assert.ThrowsAny<Exception>(() => contents.GetVerseInfFromVerseId(99999));
        }

        [Fact]
        public void CommentaryAndTranslations()
        {
            // The arguments are the verse id and then the book id. The result is null when that
            // book has nothing for the verse.
            Tafsir tafsir = contents.GetTafsirFromBook(1, 1);
            Assert.Equal("المیزان", tafsir.Book.Name);
            Assert.Equal("علامه طباطبایی", tafsir.Book.Author);
            Assert.Equal(1, tafsir.VerseID);
            Assert.Null(contents.GetTafsirFromBook(6222, 2));
            // Lists all commentaries of verse 1, one per book.
            Assert.Equal(new[] { "المیزان", "نمونه" }, contents.GetAllTafsirsForVerse(1).Select(t => t.Book.Name));

            // The arguments are the verse id and then the translator id. The result is null when
            // that translator has no text for the verse; 6236 is the last verse of 114.
            VerseTranlations translation = contents.GetForTranslator(1, 2);
            Assert.Equal("الهی قمشه‌ای", translation.Translator.Name);
            Assert.Equal("به نام خداوند بخشاینده مهربان", translation.Translation);
            Assert.Null(contents.GetForTranslator(6236, 2));
        }

        [Fact]
        public void RelatedContentOfVerses()
        {
            // Each related-content getter takes a verse id and lists what is attached to that
            // verse.
            Assert.Contains("خرد", Assert.Single(contents.GetPoemsForVerses(1)).PoemText);
            Assert.Equal(2, Assert.Single(contents.GetHadisForVerses(6222)).HadisId);
            Assert.Equal(2, Assert.Single(contents.GetStoryForVerses(6214)).StoryId);
            Assert.Equal(6205, contents.GetVerseShaan(6205).VerseId);
            // Returns null for a verse without a shaan entry, such as verse 1.
            Assert.Null(contents.GetVerseShaan(1));

            Subject subject = Assert.Single(contents.GetSubjectForVerses(6226));
            Assert.Equal("پناه بردن به خدا", subject.SubjectName);
            // The parent is found from the child's ParentSubject id and comes back with VerseId
            // set to the verse asked for.
            Subject parent = contents.GetParentSubjectForVerse(6226, subject.ParentSubject);
            Assert.Equal("عبادت", parent.SubjectName);
            Assert.Equal(6226, parent.VerseId);
            Assert.Equal(5, contents.GetAllSubject().Count);
        }

        [Fact]
        public void ChaptersOfRelatedContentGroupTheirVerses()
        {
            // These lists hold only chapters with related content, each carrying only its verses
            // that have some. Chapter 1 has poems on 1-1 and 1-2, and chapter 108 has a single
            // shaan verse.
            ChapterList poems = contents.GetAllChaptersForPoems();
            Assert.Equal(new[] { 1, 112 }, poems.Select(c => c.ChapterId));
            Assert.Equal(new[] { "1-1", "1-2" }, poems[0].Verses.Select(v => v.VerseInf));
            Assert.Equal(new[] { 108, 110 }, contents.GetAllChaptersForStories().Select(c => c.ChapterId));
            Assert.Equal(2, contents.GetAllChaptersForStories()[1].Verses.Count);
            Assert.Equal(new[] { 1, 112, 113, 114 }, contents.GetAllChaptersForHadis().Select(c => c.ChapterId));
            ChapterList shaan = contents.GetAllChaptersForShaan();
            Assert.Equal(new[] { 108, 112, 113 }, shaan.Select(c => c.ChapterId));
            Assert.Equal("الكوثر", shaan[0].Name);
            Assert.Equal("إنا أعطيناك الكوثر", Assert.Single(shaan[0].Verses).Text);
        }

        [Fact]
        public void WordGrammar()
        {
            // Word 202 has two nahv roles and word 502 has none; the second call gives an empty
            // list, not null.
            Assert.Equal(new[] { "خبر", "مجرور به حرف جر" }, contents.GetWordNahvRoles(202).Select(n => n.RoleTabloidDescription));
            Assert.Empty(contents.GetWordNahvRoles(502));

            // The second word of the fifth verse of Al-Fatiha, taken from the page data to get its
            // WordID.
            Word worship = contents.GetPageVersesWithWords(1)[0].Verses[4].Words[1];
            SarfRole role = Assert.Single(contents.GetWordSarfRoles(worship.WordID));
            Assert.Equal("عبد", role.SarfWord);
            Assert.Equal("فعل", role.Type);
            Assert.Equal("جمع", role.Adad);
            Assert.Equal("متکلم", role.MotMokhGhVerb);
            // Unset grammar fields come back in different forms: Mabnaa is empty and
            // NakareOrMoarrefeh is null.
            Assert.Equal("", role.Mabnaa);
            Assert.Null(role.NakareOrMoarrefeh);
        }

        [Fact]
        public void MediaFiles()
        {
            // The arguments are verse id, ghari id and file type. Gharis 1 and 2 have voice files
            // for verse 1 and ghari 3 has none.
            Assert.Equal("عبدالباسط عبدالصمد", contents.GetVerseFile(1, 1, FileType.Voice).Ghari.GhariName);
            Assert.Null(contents.GetVerseFile(1, 3, FileType.Voice));
            Assert.Equal(new[] { 1, 2 }, contents.GetVerseFiles(1, FileType.Voice).Select(f => f.Ghari.GhariId));
            Assert.Equal(FileType.Video, Assert.Single(contents.GetVerseFiles(1, FileType.Video)).Type);

            MultiMediaFiles media = new MultiMediaFiles();
            // MultiMediaFiles serves whole-chapter and whole-joza files: chapter or joza id first,
            // then ghari id, then file type.
            Assert.Equal(2, media.GetChapterFileForGhari(1, 2, FileType.Voice).Ghari.GhariId);
            Assert.Equal(2, media.GetAllChapterFilesForChapter(1, FileType.Voice).Count);
            Assert.Equal(30, media.GetJozaFileForGhari(30, 1, FileType.Voice).JozaId);
            // Joza 30 has two voice files, while joza 1 has none for ghari 2.
            Assert.Null(media.GetJozaFileForGhari(1, 2, FileType.Voice));
            Assert.Equal(2, media.GetJozaFileForAllJoza(30, FileType.Voice).Count);
            Assert.Equal(new[] { 1, 2 }, media.GetAllForChapterGharies().Select(g => g.GhariId));
            // The list has one entry per file, so chapter 1 appears twice for ghari 1.
            Assert.Equal(new[] { 1, 1, 112 }, media.GetAllChaptersForGhari(1).Select(f => f.ChapterId));
            // Ghari 3 is the only reciter listed for tartil, with files for chapters 1 and 112.
            Assert.Equal(3, Assert.Single(media.GetAllGhaiesForTartiles()).GhariId);
            Assert.Equal(new[] { 1, 112 }, media.GetTartilsForGhari(3).Select(f => f.ChapterId));
        }

        [Fact]
        public void TrainingLessons()
        {
            Training training = new Training();
            // Titles come from the lesson lists, a full lesson is fetched by id, and an unknown id
            // gives null.
            Assert.Equal(new[] { "فعل ماضی", "فعل مضارع" }, training.GetAllSarfLessonsTitle().Select(l => l.Title));
            Assert.Contains("خَلَقَ", training.GetSarfLesson(1).Text);
            Assert.Null(training.GetSarfLesson(99));
            Assert.Equal("جار و مجرور", training.GetNahvLessons(2).Title);
            Assert.Equal(2, training.GetAllNahvLessonsTitle().Count);
            Assert.Equal("ادغام", training.GetTajvidLesson(2).Title);
            Assert.Equal(new[] { 1, 2 }, training.GetAllTajvidLessonsTitle().Select(l => l.Id));
            TajvidVoiceTraining voice = training.GetAllTajvidVoiceLessons()[0];
            Assert.Equal("قلقله", voice.Title);
            // Voice lessons carry the id of their audio file.
            Assert.NotEqual(Guid.Empty, voice.FileId);
        }
    }
}
