/*
 * Runs a user's lessons against the SQL Server data layer: it creates lesson rows, fills a lesson
 * with sarfs, clauses and verses, and records the results of the lesson tests. The usual order is
 * CreateNewLesson, then GetLessonSarfs, which on first read picks sarfs for the user's level and
 * raises the lesson level, then ProcessStageOne, which scores the sarf answers and selects clauses
 * and verses, then ProcessClauseAnswers. Most calls take the acting user from
 * UserSettings.Default.UserId. Database errors become InvalidArgumentException when the
 * SqlException message names a known foreign key.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Quran.Data.Dal.SqlServer;
using Quran.Api;

namespace Quran.Data.Bll
{
    public class LessonManager
    {
        /// <summary>
        /// Data-access object for the lesson tables, created once per manager.
        /// </summary>
        private LessonDal dal;
        /// <summary>
        /// Set by the constructor but read only in the error messages of the connection-taking
        /// AddLessonClauses and both AddLessonVerses overloads; the data calls use
        /// UserSettings.Default.UserId instead.
        /// </summary>
        private Guid UserId;

        public LessonManager(Guid UserId)
        {
            dal = new LessonDal();
            this.UserId = UserId;
        }

        #region Lesson
        /// <summary>
        /// Creates an empty lesson for the current user only when the learning profile status is
        /// ExamPassed or NoLessonPreTestTaken; any other status throws InvalidRequestException. The
        /// lesson is built with id 0, the current time and null for the remaining fields.
        /// </summary>
        public void CreateNewLesson()
        {
            LearningProfileManager lpm = new LearningProfileManager();
            LearningProfile lp = lpm.Get(UserSettings.Default.UserId);
            LearningProfileStatus status = lp.Status;
            if (status == LearningProfileStatus.ExamPassed ||
                status == LearningProfileStatus.NoLessonPreTestTaken)
            {
                Lesson lesson = new Lesson(0, UserSettings.Default.UserId, DateTime.Now, (DateTime?)null, null, (int?)null, (int?)null);
                CreateNewLesson(lesson);
            }
            else
            {
                throw new InvalidRequestException("Cannot create a new lesson for user with status of " + status.ToString());
            }
        }

        /// <summary>
        /// A SqlException naming the users foreign key becomes InvalidArgumentException on
        /// Lesson.UserId, and any other SqlException is rethrown. A dal result of 0 throws a plain
        /// Exception.
        /// </summary>
        private void CreateNewLesson(Lesson lesson)
        {
            int result;
            try
            {
                result = dal.CreateNewLesson(lesson);
            }
            catch (SqlException sqlex)
            {
                if (sqlex.Message.IndexOf("FK_profile_edu_word_lessons_users") > -1)
                    throw new InvalidArgumentException("The user does not exist. Failed to create lesson.", "Lesson.UserId");
                else
                    throw sqlex;
            }

            if (result == 0)
                throw new Exception("Failed to create lesson for an unknown reason.");
        }

        public LessonList GetLessons()
        {
            return dal.GetLessonList(UserSettings.Default.UserId);
        }
        #endregion

        #region Sarf Related Member

        /// <summary>
        /// Returns the lesson's sarfs and creates them on first access. When the read finds none,
        /// CreateLessonSarfs picks sarfs for the user's level and raises the lesson level. The
        /// method then calls itself to read them back, and ownership is checked again on that call.
        /// </summary>
        public SarfList GetLessonSarfs(int lessonId, bool readuncommitted)
        {
            ValidateUserOwnership(lessonId);
            SarfList sarfs = dal.GetLessonSarfs(lessonId, readuncommitted);
            if (sarfs.Count == 0)
            {
                CreateLessonSarfs(lessonId);
                return GetLessonSarfs(lessonId, readuncommitted);
            }
            else
                return sarfs;
        }

        /// <summary>
        /// Scores the sarf-matching test of a lesson. Without the bypass flag, the lesson must be
        /// the user's latest, a list of other than 10 answers has repeated SarfIds pruned, and the
        /// method returns without doing anything unless the profile status is
        /// AwaitingSarfMatchingResults. With the bypass flag these checks are skipped and a
        /// high-priority warning event is logged. After the answers are matched against the lesson,
        /// scores change and clauses and verses are created.
        /// </summary>
        public void ProcessStageOne(int lessonId, List<SarfMatchingResult> answers, bool bypassLastLessonCheck)
        {
            if (!bypassLastLessonCheck)
            {
                int? lastLessonId = GetLastLessonId();
                if (lastLessonId == null || lastLessonId != lessonId)
                {
                    throw new InvalidRequestException("Can only process stage one for the latest lesson.");
                }

                // Example: 11 answers in which SarfId 7 appears twice become 10, keeping the later
                // entry; see RemoveDuplicateItems.
                if (answers.Count != 10)
                {
                    answers = RemoveDuplicateItems(answers);
                }

                // status must be awaiting lesson answers
                LearningProfileManager pm = new LearningProfileManager();
                LearningProfileStatus status = pm.Get(UserSettings.Default.UserId).Status;
                // Any other status makes the call a no-op, with no exception.
                if (status != LearningProfileStatus.AwaitingSarfMatchingResults)
                    return;
            }
            else
            {
                EventManager eventManager = new EventManager();
                Event ev = new Event(UserSettings.Default.UserId, "Quran.Data.Bll.LessonManager.ProcessStageOne", EventLevel.Warning, EventPriority.High, null, "Bypassing last lesson check. Invalid information such as duplicate clauses for a lesson maybe be added to the database.", DateTime.Now);
                eventManager.Add(ev);
            }

            // perform 2 checks. 1. lesson sarfs match answers, 2. verify answers correct|incorrect|I don't know is sound.
            // check 1-- the ids
            bool idsMatch = true;
            // The loop below removes each matched sarf from this list, so a SarfId repeated in the
            // answers can match only once.
            SarfList lessonSarfs = dal.GetLessonSarfs(lessonId, true);
            if (lessonSarfs.Count != answers.Count)
                idsMatch = false;
            else
            {
                int matchCount = 0;
                // Example: lesson sarfs 1, 2, 3 and answers 1, 1, 2 give matches for the first 1
                // and for the 2, and nothing for the second 1. matchCount is then 2, not 3, and
                // the answers are rejected.
                for (int i = 0; i < answers.Count; i++)
                {
                    for (int j = 0; j < lessonSarfs.Count; j++)
                    {
                        if (answers[i].SarfId == lessonSarfs[j].SarfId)
                        {
                            matchCount++;
                            lessonSarfs.RemoveAt(j);
                            break;
                        }
                    }
                }

                if (matchCount != answers.Count)
                    idsMatch = false;
            }

            if (!idsMatch)
                throw new InvalidArgumentException("The supplied SarfMatchingResult list does not match the lesson.", "answers");

            // all sanity checks passed. This means user has taken the lesson tests.

            Dictionary<int, int> scoreChanges = new Dictionary<int, int>();
            // Each correct answer adds c to its sarf's score and each wrong one subtracts it; with
            // c of 20, results true and false give +20 and -20. Dictionary.Add throws if a SarfId
            // occurs twice.
            int c = Settings.InitialLessonSarfTestScoreChange;
            foreach (SarfMatchingResult smr in answers)
            {
                scoreChanges.Add(smr.SarfId, smr.Result ? c : -c);
            }

            WordManager wm = new WordManager();

            // The score changes and the clause inserts share this connection and transaction. A
            // failure in any of the three steps rolls back what was written through trans.
            SqlConnection conn = SqlConnectionFactory.GetNewConnection();
            try
            {
                conn.Open();
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    wm.IncreaseScore(UserSettings.Default.UserId, scoreChanges, conn, trans);
                    CreateLessonClauses(lessonId, conn, trans);
                    // CreateLessonVerses gets no connection or transaction. It reads the clauses
                    // with readuncommitted true because the clause rows are not yet committed at
                    // this point.
                    CreateLessonVerses(lessonId);
                    trans.Commit();   // lessonClause table insert depends on the score table insert because of FK_
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    throw ex;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Drops every entry whose SarfId occurs again later in the list, so only the last
        /// occurrence of each id survives, in the original order. Example: ids 3, 5, 3, 3 mark
        /// indexes 0 and 2 and return 5, 3. An index may be marked more than once, which Contains
        /// ignores.
        /// </summary>
        private List<SarfMatchingResult> RemoveDuplicateItems(List<SarfMatchingResult> list)
        {
            List<int> dupIndexes = new List<int>();
            List<SarfMatchingResult> nlist = new List<SarfMatchingResult>();

            for (int i = 0; i < list.Count; i++)
            {
                for (int j = i; j < list.Count; j++)
                {
                    if (i != j && list[i].SarfId == list[j].SarfId)
                        dupIndexes.Add(i);
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (!dupIndexes.Contains(i))
                {
                    nlist.Add(list[i]);
                }
            }

            return nlist;
        }

        /// <summary>
        /// Records the clause-matching test and returns the number of correct answers. Without the
        /// bypass flag the lesson must be the user's latest. Unlike ProcessStageOne, it neither
        /// prunes duplicates nor checks the profile status. The answers must match the lesson's
        /// clause ids one to one, using the same remove-on-match scan.
        /// </summary>
        public int ProcessClauseAnswers(int lessonId, List<ClauseMatchingResult> answers, bool bypassLastLessonCheck)
        {
            int correctCount = 0;

            if (!bypassLastLessonCheck)
            {
                int? lastLessonId = GetLastLessonId();
                if (lastLessonId == null || lastLessonId != lessonId)
                {
                    throw new InvalidRequestException("Can only process stage one for the latest lesson.");
                }
            }
            else
            {
                EventManager eventManager = new EventManager();
                Event ev = new Event(UserSettings.Default.UserId, "Quran.Data.Bll.LessonManager.ProcessClauseAnswers", EventLevel.Warning, EventPriority.High, null, "Bypassing last lesson check. Invalid information such as duplicate clauses for a lesson maybe be added to the database.", DateTime.Now);
                eventManager.Add(ev);
            }

            bool idsMatch = true;
            ClauseList lessonClauses = dal.GetLessonClauses(lessonId, true);
            if (lessonClauses.Count != answers.Count)
                idsMatch = false;
            else
            {
                int matchCount = 0;
                for (int i = 0; i < answers.Count; i++)
                {
                    for (int j = 0; j < lessonClauses.Count; j++)
                    {
                        if (answers[i].ClauseId == lessonClauses[j].ClauseId)
                        {
                            matchCount++;
                            lessonClauses.RemoveAt(j);
                            break;
                        }
                    }
                }

                if (matchCount != answers.Count)
                    idsMatch = false;
            }

            if (!idsMatch)
                throw new InvalidArgumentException("The supplied ClauseMatchingResult list does not match the lesson.", "answers");

            foreach (ClauseMatchingResult cmr in answers)
            {
                if (cmr.Result)
                    correctCount++;
            }

            // Example: 10 answers with 7 true store 7 of 10 for the lesson and return 7; a dal
            // result of 0 throws.
            int result = dal.SetLessonClauseScore(lessonId, correctCount, answers.Count);

            if (result == 0)
                throw new Exception("Failed to insert lesson clause score for an unknown reason.");

            return correctCount;
        }

        /// <summary>
        /// Picks sarfs for a new lesson from the user's level: level 3 passes start 20 and end 30
        /// to WordManager.GetSarfList. The sarfs are attached to the lesson, and the lesson level
        /// is then saved as level + 1, here 4. A null level throws before anything is written.
        /// </summary>
        private void CreateLessonSarfs(int lessonId)
        {
            LearningProfileManager lpm = new LearningProfileManager();
            LearningProfile lp = lpm.Get(UserSettings.Default.UserId);
            if (lp.Level == null)
                throw new InvalidRequestException("Cannot create sarfs. Failed to retrieve user level. If this is the first lesson, make sure the user has taken pre-test before.");

            int level = (int)lp.Level;
            int start = level * 10 - 10;
            int end = level * 10;

            WordManager wm = new WordManager();
            SarfList sarfs = wm.GetSarfList(UserSettings.Default.UserId, start, end);
            AddLessonSarfs(lessonId, sarfs);
            SetLessonLevel(UserSettings.Default.UserId, lessonId, ++level);
        }

        private void SetLessonLevel(Guid userId, int lessonId, int finalLevel)
        {
            dal.SetLessonLevel(UserSettings.Default.UserId, lessonId, finalLevel);
        }

        /// <summary>
        /// Ownership is checked first. SqlException messages naming the lesson or sarf foreign key
        /// become InvalidArgumentException on lessonId or the sarf ids, other SqlExceptions are
        /// rethrown, and a dal result of 0 throws.
        /// </summary>
        private void AddLessonSarfs(int lessonId, SarfList sarfs)
        {
            ValidateUserOwnership(lessonId);

            int result;
            try
            {
                result = dal.AddLessonSarfs(lessonId, sarfs);
            }
            catch (SqlException sqlex)
            {
                if (sqlex.Message.IndexOf("FK_profile_edu_word_words_profile_edu_word_lessons") > -1)
                {
                    throw new InvalidArgumentException("Invalid lesson ID. Make sure the lesson is already created.", "lessonId");
                }
                if (sqlex.Message.IndexOf("FK_profile_edu_word_words_word_sarfs") > -1)
                {
                    throw new InvalidArgumentException("One or more invalid sarfs. Sarf IDs must already exist in the sarfs table.", "sarfs[i].SarfId");
                }

                throw sqlex;
            }

            if (result == 0)
            {
                throw new Exception(string.Format("Failed to add sarfs for the lesson. Make sure the supplied user owns the lesson. Lesson ID:{0} UserId:{1}", lessonId, UserSettings.Default.UserId.ToString()));
            }
        }
        #endregion // sarf related members

        #region Clause Related Members
        /// <summary>
        /// An empty result throws InvalidRequestException, so callers cannot tell a missing lesson
        /// from one whose clauses are not created yet.
        /// </summary>
        public ClauseList GetLessonClauses(int lessonId, bool readuncommitted)
        {
            ValidateUserOwnership(lessonId);
            ClauseList clauses = dal.GetLessonClauses(lessonId, readuncommitted);

            if (clauses.Count == 0)
                throw new InvalidRequestException("Clauses for the lesson are not created yet or the lesson does not exist.");

            return clauses;
        }

        /// <summary>
        /// Gives every word whose parent sarf has no score the value Settings.DefaultSarfScore, so
        /// no returned word carries a null score. The empty check runs after the loop, which does
        /// nothing on an empty list.
        /// </summary>
        public ClauseList GetLessonClausesWithWords(int lessonId)
        {
            ValidateUserOwnership(lessonId);
            ClauseList clauses = dal.GetLessonClausesWithWords(lessonId);

            foreach (Clause c in clauses)
            {
                foreach (Word w in c.Words)
                {
                    if (w.ParentSarf.Score == null)
                        w.ParentSarf.Score = Settings.DefaultSarfScore;
                }
            }

            if (clauses.Count == 0)
                throw new InvalidRequestException("Clauses for the lesson are not created yet or the lesson does not exist.");

            return clauses;
        }

        /// <summary>
        /// Nullable id of the user's latest lesson. Unless bypassed, ProcessStageOne and
        /// ProcessClauseAnswers reject a null result and any lessonId that differs from it.
        /// </summary>
        public int? GetLastLessonId()
        {
            return dal.GetLastLessonId(UserSettings.Default.UserId);
        }

        /// <summary>
        /// Ownership-checked pass-through to the dal, as is the method below.
        /// </summary>
        public ClauseList GetClauseWithWordsAndNahvs(int lessonId)
        {
            ValidateUserOwnership(lessonId);
            return dal.GetClauseWithWordsAndNahvs(lessonId);
        }

        public SarfList GetClauseWithWordsAndSarfRoles(int lessonId)
        {
            ValidateUserOwnership(lessonId);
            return dal.GetClauseWithWordsAndSarfRoles(lessonId);
        }

        /// <summary>
        /// Chooses about ten clauses related to the lesson's sarfs and inserts them inside the
        /// caller's transaction. GetLessonSarfs runs with readuncommitted true and may itself
        /// create the sarfs.
        /// </summary>
        private void CreateLessonClauses(int lessonId, SqlConnection connection, SqlTransaction trans)
        {
            ClauseManager cm = new ClauseManager();
            SarfList sarfs = GetLessonSarfs(lessonId, true);
            ClauseList clauses = cm.GetRelativeClausesForSarfs(sarfs, 10);

            //-- it is possible that 10 clauses are not found. So further increase the sarf range and then get another batch of clauses
            int c = 0;
            // Example: the first fetch returns 7, so procured is 3 and the next request asks for
            // 10 + 1 × 3 = 13. If 7 or fewer come back, the loop stops with those. If 9 come back,
            // procured becomes 1 and the request is 10 + 2 × 1 = 12. A result above 10 is trimmed
            // from the end to exactly 10, which ends the loop.
            while (clauses.Count != 10)
            {
                if (clauses.Count < 10)
                {
                    int procured = 10 - clauses.Count;
                    clauses = cm.GetRelativeClausesForSarfs(sarfs, 10 + (c + 1) * procured);
                    c++;
                    if (clauses.Count <= 10 - procured)
                        break;   // the sarfs have no more related clauses: the lesson takes those there are
                }
                else if (clauses.Count > 10)
                {
                    int extra = clauses.Count - 10;
                    for (int i = 0; i < extra; i++)
                    {
                        clauses.RemoveAt(clauses.Count - 1);   // from the back
                    }
                }
            }

            AddLessonClauses(lessonId, clauses, connection, trans);
        }

        /// <summary>
        /// Returns true when any clause in cl has the same ClauseId as c; the scan does not stop at
        /// the first hit.
        /// </summary>
        private bool CheckDupClause(Clause c, ClauseList cl)
        {
            bool isdup = false;
            foreach (Clause c2 in cl)
            {
                if (c2.ClauseId == c.ClauseId)
                    isdup = true;
            }

            return isdup;
        }

        /// <summary>
        /// Inserts on the caller's connection and transaction. It catches every Exception, not only
        /// SqlException, and turns the lesson or clause foreign-key names found in the message into
        /// InvalidArgumentException. A dal result of 0 throws.
        /// </summary>
        private void AddLessonClauses(int lessonId, ClauseList clauses, SqlConnection connection, SqlTransaction trans)
        {
            ValidateUserOwnership(lessonId);

            int result;
            try
            {
                result = dal.AddLessonClauses(lessonId, clauses, connection, trans);
            }
            catch (Exception sqlex)
            {
                if (sqlex.Message.IndexOf("FK_profile_edu_word_clauses_profile_edu_word_lessons") > -1)
                {
                    throw new InvalidArgumentException("Invalid lesson ID. Make sure the lesson is already created.", "lessonId");
                }
                if (sqlex.Message.IndexOf("FK_profile_edu_word_clauses_clauses") > -1)
                {
                    throw new InvalidArgumentException("One or more invalid clauses. ClauseIDs must already exist in clauses table.", "clauses[i].ClauseId");
                }
                throw sqlex;
            }

            if (result == 0)
            {
                throw new Exception(string.Format("Failed to add clauses for the lesson. Make sure the supplied user owns the lesson. Lesson ID:{0} UserId:{1}", lessonId, UserId.ToString()));
            }
        }

        /// <summary>
        /// Overload taking bare clause ids, with no caller's connection or transaction. It applies
        /// the same error mapping, but only to SqlException.
        /// </summary>
        private void AddLessonClauses(int lessonId, List<int> clauseIds)
        {
            ValidateUserOwnership(lessonId);

            int result;
            try
            {
                result = dal.AddLessonClauses(lessonId, clauseIds);
            }
            catch (SqlException sqlex)
            {
                if (sqlex.Message.IndexOf("FK_profile_edu_word_clauses_profile_edu_word_lessons") > -1)
                {
                    throw new InvalidArgumentException("Invalid lesson ID. Make sure the lesson is already created.", "lessonId");
                }
                if (sqlex.Message.IndexOf("FK_profile_edu_word_clauses_clauses") > -1)
                {
                    throw new InvalidArgumentException("One or more invalid clauses. Clause IDs must already exist in clauses table.", "clauses[i].ClauseId");
                }

                throw sqlex;
            }

            if (result == 0)
            {
                throw new Exception(string.Format("Failed to add clauses for the lesson. Make sure the supplied user owns the lesson. Lesson ID:{0} UserId:{1}", lessonId, UserSettings.Default.UserId.ToString()));
            }
        }
        #endregion // clause related members

        #region Verse Related Members
        /// <summary>
        /// Reads the lesson's verses; finding none throws InvalidRequestException.
        /// </summary>
        public VerseList GetLessonVerses(int lessonId)
        {
            ValidateUserOwnership(lessonId);
            VerseList verses = dal.GetLessonVerses(lessonId);

            if (verses.Count == 0)
                throw new InvalidRequestException("Verses for the lesson are not created yet or the lesson does not exist.");

            return verses;
        }

        /// <summary>
        /// Passes the lesson's clauses and 10 to VerseManager.GetRelativeVersesForClauses and
        /// attaches the verses it returns. ProcessStageOne calls this after the clauses are
        /// inserted.
        /// </summary>
        private void CreateLessonVerses(int lessonId)
        {
            VerseManager vm = new VerseManager();
            ClauseList clauses = GetLessonClauses(lessonId, true);
            VerseList verses = vm.GetRelativeVersesForClauses(clauses, 10);
            AddLessonVerses(lessonId, verses);
        }

        /// <summary>
        /// Catches every Exception and turns the lesson or verse foreign-key names into
        /// InvalidArgumentException, otherwise rethrows; a dal result of 0 throws.
        /// </summary>
        private void AddLessonVerses(int lessonId, VerseList verses)
        {
            ValidateUserOwnership(lessonId);

            int result;
            try
            {
                result = dal.AddLessonVerses(lessonId, verses);
            }
            catch (Exception sqlex)
            {
                if (sqlex.Message.IndexOf("FK_profile_edu_word_verses_profile_edu_word_lessons") > -1)
                {
                    throw new InvalidArgumentException("Invalid lesson ID. Make sure the lesson is already created.", "lessonId");
                }
                if (sqlex.Message.IndexOf("FK_profile_edu_word_verses_verses") > -1)
                {
                    throw new InvalidArgumentException("One or more invalid verses.VerseIDs must already exist in verses table.", "verses[i].VerseId");
                }

                throw sqlex;
            }

            if (result == 0)
            {
                throw new Exception(string.Format("Failed to add verses for the lesson. Make sure the supplied user owns the lesson. Lesson ID:{0} UserId:{1}", lessonId, UserId.ToString()));
            }
        }

        /// <summary>
        /// Id-list overload with the same mapping, limited to SqlException.
        /// </summary>
        private void AddLessonVerses(int lessonId, List<int> verseIds)
        {
            ValidateUserOwnership(lessonId);

            int result;
            try
            {
                result = dal.AddLessonVerses(lessonId, verseIds);
            }
            catch (SqlException sqlex)
            {
                if (sqlex.Message.IndexOf("FK_profile_edu_word_verses_profile_edu_word_lessons") > -1)
                {
                    throw new InvalidArgumentException("Invalid lesson ID. Make sure the lesson is already created.", "lessonId");
                }
                if (sqlex.Message.IndexOf("FK_profile_edu_word_verses_verses") > -1)
                {
                    throw new InvalidArgumentException("One or more invalid verses. Verse IDs must already exist in verses table.", "verses[i].VerseId");
                }

                throw sqlex;
            }

            if (result == 0)
            {
                throw new Exception(string.Format("Failed to add verses for the lesson. Make sure the supplied user owns the lesson. Lesson ID:{0} UserId:{1}", lessonId, UserId.ToString()));
            }
        }
        #endregion // verse related members

        /// <summary>
        /// Throws InvalidArgumentException when the current user does not own the lesson. When
        /// Settings.EnableOwnershipVerfication is false, the check is skipped and every lesson id
        /// passes.
        /// </summary>
        private void ValidateUserOwnership(int lessonId)
        {
            if (Settings.EnableOwnershipVerfication)
            {
                LearningProfileManager ldm = new LearningProfileManager();
                if (!ldm.UserOwnsLesson(UserSettings.Default.UserId, lessonId))
                {
                    throw new InvalidArgumentException("The specified lesson does not belong to the user.", "LessonId");
                }
            }
        }

        /// <summary>
        /// Gets a list of sarf roles for the lesson. Includes all roles for 10 sarfs in the lesson.
        /// Information includes sarfs, sarf rules, sarf roles and sarf marks. 
        /// </summary>
        /// <param name="lessonId"></param>
        /// <returns>Returns a list of sarf roles for the lesson.</returns>
        public SarfRoleList GetLessonSarfRoles(int lessonId)
        {
            ValidateUserOwnership(lessonId);
            SarfRoleList sarfRoles = dal.GetLessonSarfRoles(lessonId);

            return sarfRoles;
        }
    }
}
