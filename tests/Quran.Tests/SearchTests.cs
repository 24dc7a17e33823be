/*
 * Runs searches against the indexes under Library.AppPath, which db/setup.sh writes, and checks
 * exact results, so every expected value depends on that data. AdvancedSearch takes terms such as
 * word: and root:, joined by '#' to add filters, while PrimarySearchRequest and the static Search
 * take a text and numeric flags.
 */
using System;
using System.Linq;
using Quran.Api;
using Quran.Data;
using Xunit;

namespace Quran.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// This initializer reads Library.AppPath and so runs Library's static setup before the
        /// constructor body does.
        /// </summary>
        private readonly AdvancedSearch search = new AdvancedSearch(Library.AppPath);

        public SearchTests()
        {
            Library.Init();
        }

        [Fact]
        public void AdvancedSearchFindsWordsAndFiltersThemByTheirRoles()
        {
            WordSubjectsList found = search.SearchRequest("word:الله");
            // Ordinal order sorts "104-6" before "110-1" and "91-13" last but one. "91-13" appears
            // twice, one entry per word found in that verse.
            Assert.Equal(new[] { "1-1", "104-6", "110-1", "110-2", "112-1", "112-2", "91-13", "91-13", "95-8", "98-2", "98-5", "98-8" },
                found.Select(w => w.VerseInf).OrderBy(i => i, StringComparer.Ordinal));
            Assert.All(found, w => Assert.Equal(new[] { "الله", "اسم", "مذکر", "مفرد" }, new[] { w.Word, w.WordType, w.WordGender, w.WordAdad }));
            Assert.Equal("بسم الله الرحمن الرحيم", found.Single(w => w.VerseId == 1).VerseText);

            // All twelve hits are "اسم", so a "فعل" type filter leaves none, and the matching
            // gender and number filters keep all twelve.
            Assert.Empty(search.SearchRequest("word:الله#type:فعل"));
            Assert.Equal(12, search.SearchRequest("word:الله#gender:مذکر#adad:مفرد").Count);
            Assert.Equal(new[] { "الرحمن", "الرحمن", "الرحيم", "الرحيم", "بالمرحمة" }, search.SearchRequest("root:رحم").Select(w => w.Word).OrderBy(w => w, StringComparer.Ordinal));
            Assert.Equal(19, search.SearchRequest("wordmeaning:پروردگار").Count);
            // The subject filter narrows the twelve hits to the single one whose verse carries
            // that subject.
            WordSubjectsSearch oneGod = Assert.Single(search.SearchRequest("word:الله#subject:توحید"));
            Assert.Equal(new object[] { "112-1", "توحید" }, new object[] { oneGod.VerseInf, oneGod.SubjectName });
        }

        [Fact]
        public void PrimarySearchFindsVersesByTheMeaningOfTheirWords()
        {
            WordSubjectsList found = search.PrimarySearchRequest("خدا", 0, 0, 0, 0);

            Assert.Equal(new[] { "1-1", "1-2", "104-6", "110-1", "110-2", "112-1", "112-2", "91-13", "95-8", "98-2", "98-5", "98-8" },
                found.Select(w => w.VerseInf).OrderBy(i => i, StringComparer.Ordinal));
            WordSubjectsSearch first = found.Single(w => w.VerseInf == "1-1");
            Assert.Equal("به نام خداوند رحمتگر مهربان", first.VerseTranslation);
            // Positions is a list, so a verse can report several places for one word. 1-1 and 1-2
            // give 1, and 110-2 gives 5.
            Assert.Equal(new[] { 1 }, first.Positions);
            Assert.Equal(new[] { 1 }, found.Single(w => w.VerseInf == "1-2").Positions);
            Assert.Equal(new[] { 5 }, found.Single(w => w.VerseInf == "110-2").Positions);

            // Different flag values on the same text yield no hits here and one hit below, so the
            // expected sets are tied to these exact arguments.
            Assert.Empty(search.PrimarySearchRequest("خدا", 0, 0, 2, 0));
            Assert.Equal("112-1", Assert.Single(search.PrimarySearchRequest("خدا", 1, 0, 1, 0)).VerseInf);
            Assert.Equal(new[] { "1-1", "1-3" }, search.PrimarySearchRequest("خدا مهربان", 0, 0, 1, 0).Select(w => w.VerseInf).OrderBy(i => i, StringComparer.Ordinal));
        }

        [Fact]
        public void SubjectAutoComplete()
        {
            // Ordinal order puts "صفات" first because ص (U+0635) sorts before پ (U+067E).
            Assert.Equal(new[] { "صفات خدا", "پناه بردن به خدا" }, search.SubjectAutoComplete("خدا").Select(s => s.SubjectName).OrderBy(n => n, StringComparer.Ordinal));
            // Only the subject whose name holds both words is returned, which rules out "صفات
            // خدا".
            Assert.Equal(4, Assert.Single(search.SubjectAutoComplete("پناه خدا")).SubjectId);
        }

        [Fact]
        public void SearchFindsWordsByTextRootOrMeaning()
        {
            SearchList found = Search.SearchRequest("الله", 0, 0, 0, 0, 0);
            // This list is not sorted before comparing, so the order of verse ids is checked too,
            // with 6056 twice.
            Assert.Equal(new[] { 1, 6056, 6056, 6106, 6132, 6135, 6138, 6185, 6214, 6215, 6222, 6223 }, found.Select(w => w.VerseId));
            // With the subject argument at 0, the entry's SubjectId is -1. Setting that argument
            // to 1 below yields the single hit tagged "توحید".
            Assert.Equal(-1, found[0].SubjectId);
            Assert.Equal(5, Search.SearchRequest("رحم", 1, 0, 0, 0, 0).Count);
            Assert.Equal(13, Search.SearchRequest("خدا", 2, 0, 0, 0, 0).Count);
            Assert.Empty(Search.SearchRequest("الله", 0, 2, 0, 0, 0));
            Assert.Equal(12, Search.SearchRequest("الله", 0, 1, 1, 1, 0).Count);
            WordSubjectsSearch oneGod = Assert.Single(Search.SearchRequest("الله", 0, 0, 0, 0, 1));
            Assert.Equal("توحید", oneGod.SubjectName);
            Assert.Equal("112-1", oneGod.VerseInf);
        }
    }
}
