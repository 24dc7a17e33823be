using System;
using System.Collections.Generic;
using Quran.Data;
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Summary description for VerseManager.
    /// </summary>
    public class VerseManager
    {
        VerseDal dal;

        public VerseManager()
        {
            dal = new VerseDal();
        }

        /// <summary>
        /// Returns Words for the pages, with their sarf datails.
        /// </summary>
        /// <param name="userId">Identifies the target user.</param>
        /// <param name="page">Page number to query</param>
        public ChapterList GetPageWithWords(Guid userId, int page)
        {
            ChapterList list = dal.GetPageWithWords(userId, page);
            foreach (Chapter chptr in list)
            {
                foreach (Verse vrs in chptr.Verses)
                {
                    foreach (Word word in vrs.Words)
                    {
                        // Null sarf scores are replaced in place with Settings.DefaultSarfScore,
                        // so callers of this method never see a null score.
                        if (word.ParentSarf.Score == null)
                        {
                            word.ParentSarf.Score = Settings.DefaultSarfScore;
                        }
                    }
                }
            }
            return list;
        }

        public PoemList GetPoemsForVerses(int versId)
        {
            return dal.GetPoemsForVerses(versId);
        }

        public HadisList GetHadisForVerses(int versId)
        {
            return dal.GetHadisForVerses(versId);
        }

        public SubjectList GetSubjectForVerses(int versId)
        {
            return dal.GetSubjectForVerses(versId);
        }

        public SubjectList GetAllSubject()
        {
            return dal.GetAllSubject();
        }

        public Subject GetParentSubjectForVerses(int versId, int parentId)
        {
            return dal.GetParentSubjectForVerses(versId, parentId);
        }

        /// <summary>
        /// Returns a sigle translation of a specific translator
        /// </summary>
        /// <param name="verseId">VerseId</param>
        /// <param name="translatorId">translatorId</param>
        /// <returns>VerseTranlations object</returns>
        public VerseTranlations GetForTranslator(int verseId, int translatorId)
        {
            return dal.GetForTranslator(verseId, translatorId);
        }

        public VerseTranslationList GetAllTranslations(int verseId)
        {
            return dal.GetAllTranslations(verseId);
        }

        /// <summary>
        /// Returns relative verses for several clauses.
        /// </summary>
        /// <param name="cl">Clause list</param>
        /// <param name="max">The maximum number of verses that should be returned. If there are more than max relative verses available, 
        /// then only verses with bigger scores will be returned. 
        /// (number of relationships with the clauses in the clause list is considered as score) </param>
        /// <returns>List of relative verses.</returns>
        public VerseList GetRelativeVersesForClauses(ClauseList cl, int max)
        {
            // Maps verse id to its related clause ids. GetClauseVerseRelations reads the whole
            // table from the database on every call.
            Dictionary<int, List<int>> clauseVerseRelations = CacheManager.GetClauseVerseRelations();
            Dictionary<int, int> relVersesToScoresMap = new Dictionary<int, int>();

            // building a verses-to-scores map
            int vId;
            int vScore;
            // A verse's score is how many clauses in cl it relates to. Example: a verse related to
            // clauses 3, 5 and 9, with cl holding 3 and 9, scores 2. A clause listed twice in cl
            // counts twice. Verses scoring 0 are left out.
            foreach (int v in clauseVerseRelations.Keys)
            {
                vId = v;
                vScore = 0;

                foreach (Clause c in cl)
                {
                    if (clauseVerseRelations[vId].Contains(c.ClauseId))
                        vScore++;
                }

                if (vScore > 0)
                {
                    relVersesToScoresMap.Add(vId, vScore);
                }
            }


            // just select the top ones, which are at most max number of them                 
            Dictionary<int, int> selectedVerses = new Dictionary<int, int>(max);

            // if there are not too many, don't do any thing complicated
            if (relVersesToScoresMap.Count <= max)
                selectedVerses = relVersesToScoresMap;

            // otherwise let's sort em'
            else
            {
                // Sentinel verse 0 with score -1 fills one slot. Every real score is at least 1,
                // so the sentinel is the first entry evicted. Because more than max candidates
                // exist, it is always evicted before the loop ends, leaving exactly max real
                // verses.
                selectedVerses.Add(0, -1); // a non-existence verse to prevent first/last item be removed

                // find verses with bigger scores
                foreach (int k in relVersesToScoresMap.Keys)
                {
                    vId = k;
                    // Recomputed on every pass, so selection costs about candidates times max.
                    int min = minVal(selectedVerses.Values);

                    // replacing the lowest ones
                    if (selectedVerses.Count < max)
                    {
                        selectedVerses.Add(vId, relVersesToScoresMap[vId]);
                    }
                    else if (relVersesToScoresMap[vId] > min)
                    {
                        foreach (int id in selectedVerses.Keys)
                        {
                            if (selectedVerses[id] == min)
                            {
                                selectedVerses.Remove(id);
                                // The break is required; continuing to enumerate Keys after Remove
                                // would throw InvalidOperationException.
                                break;
                            }
                        }

                        selectedVerses.Add(vId, relVersesToScoresMap[vId]);
                    }
                }
            }

            // just ids needed. so drop the score property.
            List<int> ids = new List<int>();
            // Ids come out in dictionary order, not sorted by score.
            foreach (int id in selectedVerses.Keys)
            {
                ids.Add(id);

            }

            // finally read mode details here:
            return GetVersesListByIdList(ids);
        }

        private int minVal(Dictionary<int, int>.ValueCollection valCollection)
        {
            // int.MaxValue would be returned for an empty collection, but selectedVerses always
            // holds at least one entry when this is called.
            int min = int.MaxValue;

            foreach (int i in valCollection)
                if (i < min) min = i;

            return min;
        }

        private VerseList GetVersesListByIdList(List<int> ids)
        {
            VerseDal dal = new VerseDal();
            return dal.GetVerseListByIdList(ids);
        }

        public ChapterList GetAllChapters()
        {
            VerseDal dal = new VerseDal();
            return dal.GetAllChapters();
        }

        public Chapter GetChapterVerses(int chapterId)
        {
            VerseDal dal = new VerseDal();
            return dal.GetChapterVerses(chapterId);
        }

        public int GetVerseIdFromVerseInf(string inf)
        {
            VerseDal dal = new VerseDal();
            return dal.GetVerseIdFromVerseInf(inf);
        }

        public ChapterList GetAllChaptersForHadis()
        {
            return dal.GetAllChaptersForHadis();
        }

        public StoryList GetStoryForVerses(int verseId)
        {
            return dal.GetStoryForVerses(verseId);
        }

        public ChapterList GetAllChaptersForStories()
        {
            return dal.GetAllChaptersForStories();
        }

        public Shaan GetVerseShaan(int verseId)
        {
            return dal.GetVerseShaan(verseId);
        }

        public ChapterList GetAllChaptersForPoems()
        {
            return dal.GetAllChaptersForPoems();
        }

        public ChapterList GetAllChaptersForShaan()
        {
            return dal.GetAllChaptersForShaan();
        }

        public Verse GetVerse(int verseId)
        {
            return dal.GetVerse(verseId);
        }

        public VerseList GetAllVersesForSubject(string subjectId)
        {
            return dal.GetAllVersesForSubject(subjectId);
        }
    }
}
