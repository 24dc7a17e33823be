/*
 * Follows a learner through the learning flow, step by step. The pre-test sets an initial level,
 * and LessonManager builds a lesson of ten sarfs for that level. Stage one records which sarfs the
 * learner matched and fills in the lesson's clauses, then Exam asks questions and grades the
 * answers, and Reports sums up the lessons. The order is enforced: CreateNewLesson throws without
 * a finished pre-test, while another lesson is open, or after a failed exam. Answers travel as an
 * AnswerList serialized by XmlFormatter. The private helpers at the end drive a new learner to a
 * known point, and some tests call TestManager directly with few clauses or sarf roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Quran.Api;
using Quran.Data;
using Quran.Data.Bll;
using Quran.Data.Dal.SqlServer;
using Xunit;
using Exam = Quran.Api.Exam;

namespace Quran.Tests
{
    /// <summary>
    /// A learner's path: learning profile, pre-test, lessons, exams and reports.
    /// </summary>
    public class LearningTests
    {
        /// <summary>
        /// An empty answer list, sent to open the pre-test before any question has been asked.
        /// </summary>
        private static readonly string NoAnswers = XmlFormatter.Serialize(new AnswerList());

        public LearningTests()
        {
            Library.Init();
        }

        [Fact]
        public void LearningProfileFollowsTheLearner()
        {
            Library.LogInNewUser("secret1");
            Library.CreateProfile();
            Api.LearningProfile profile = new Api.LearningProfile();
            // GetStatus returns a string, while GetLearningProfile().Status is a
            // LearningProfileStatus.
            Assert.Equal("NoLessonPreTestNotTaken", profile.GetStatus());
            Assert.Null(profile.GetLearningProfile().Level);
            // Before any lesson, Level is null and the final level reads 0.
            Assert.Equal(0, profile.GetUserFinalLevel());

            FailPreTestTwice();
            Assert.Equal("NoLessonPreTestTaken", profile.GetStatus());
            // Failing both rounds ends the pre-test at level 1.
            Assert.Equal(1, profile.GetLearningProfile().Level);

            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            lessons.CreateNewLesson();
            // Creating a lesson leaves the profile waiting for the sarf matching results of stage
            // one.
            Assert.Equal(LearningProfileStatus.AwaitingSarfMatchingResults, profile.GetLearningProfile().Status);
            int lessonId = (int)lessons.GetLastLessonId();
            lessons.GetLessonSarfs(lessonId, false);
            // Once the first lesson exists and its sarfs have been read, the final level reads 2.
            Assert.Equal(2, profile.GetUserFinalLevel());
        }

        [Fact]
        public void PreTestMovesUpOnGoodAnswersAndDownOnBadOnes()
        {
            Library.LogInNewUser("secret1");
            Library.CreateProfile();
            PreTest preTest = new PreTest(Library.AppPath);

            // Proceed2 returns the next step as an XML string, holding a Progress element and the
            // questions.
            string first = preTest.Proceed2(NoAnswers);
            Assert.Contains("<Progress>", first);
            Assert.Contains("FourChoiceQuestion", first);

            QuestionList questions = preTest.Proceed(NoAnswers);
            // The opening step has five questions, each with a correct answer, and the last
            // progress entry is 2.
            Assert.Equal(new[] { 1, -1, -1, 2 }, preTest.GetProgress());
            Assert.Equal(5, questions.Count);
            Assert.Equal(5, questions.CorrectAnswers.Count);

            // Worked trace: all-correct answers move the last entry from 2 to 4, all-wrong answers
            // move it to 3, and a correct round after that ends the test with null, leaving
            // InitialLevel 3.
            questions = preTest.Proceed(XmlFormatter.Serialize(questions.CorrectAnswers));
            Assert.Equal(4, preTest.GetProgress().Last());
            questions = preTest.Proceed(XmlFormatter.Serialize(WrongAnswers(questions)));
            Assert.Equal(3, preTest.GetProgress().Last());
            Assert.Null(preTest.Proceed(XmlFormatter.Serialize(questions.CorrectAnswers)));

            Assert.Equal(3, new Api.PersonalProfile(Library.AppPath).Get().InitialLevel);
            // A finished pre-test cannot be started again: the constructor throws
            // InvalidRequestException.
            Assert.Throws<InvalidRequestException>(() => new PreTest(Library.AppPath));
        }

        [Fact]
        public void PreTestFinishesAtTheLowerBound()
        {
            Library.LogInNewUser("secret1");
            Library.CreateProfile();
            PreTest preTest = FailPreTestTwice();

            // The second wrong round sets the last entry to 0, yet InitialLevel is stored as 1.
            Assert.Equal(new[] { 1, -1, -1, 0 }, preTest.GetProgress());
            Assert.Equal(1, new Api.PersonalProfile(Library.AppPath).Get().InitialLevel);
        }

        [Fact]
        public void ALesson()
        {
            int lessonId = LessonAfterStageOne();
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());

            Lesson lesson = Assert.Single(lessons.GetLessons());
            Assert.Equal(lessonId, lesson.LessonId);
            Assert.Equal(2, lesson.FinalLevel);
            SarfList sarfs = lessons.GetLessonSarfs(lessonId, false);
            // A level 1 lesson uses sarf ranks 1 to 10.
            Assert.Equal(Enumerable.Range(1, 10), sarfs.Select(s => s.Rank));
            // Stage one matched the even positions, so matched sarfs score 70 and unmatched ones
            // 30.
            Assert.Equal(new int?[] { 70, 30, 70, 30, 70, 30, 70, 30, 70, 30 }, sarfs.Select(s => s.Score));

            ClauseList clauses = lessons.GetLessonClausesWithWords(lessonId);
            Assert.Equal(new[] { 12, 19, 20, 27, 131, 136, 137, 138, 140, 157 }, clauses.Select(c => c.ClauseId));
            Assert.Equal(10, lessons.GetLessonClauses(lessonId, false).Count);
            Clause help = clauses.Single(c => c.ClauseId == 19);
            Assert.Equal("إذا جاء نصر الله", help.Text);
            Assert.Equal(new[] { "هنگامی که", "آمدن", "یاری", "خدا" }, help.Words.Select(w => w.Meaning));
            // Each word shows the score of its sarf: 70 where that sarf was matched,
            // Settings.DefaultSarfScore for the other two.
            Assert.Equal(new int?[] { 70, Settings.DefaultSarfScore, Settings.DefaultSarfScore, 70 }, help.Words.Select(w => w.ParentSarf.Score));

            // The first seven clauses are sent as matched, and the call returns 7.
            Assert.Equal(7, lessons.ProcessClauseAnswers(lessonId, clauses.Select((c, i) => new ClauseMatchingResult(c.ClauseId, i < 7)).ToList(), false));

            VerseList verses = lessons.GetLessonVerses(lessonId);
            Assert.Equal(10, verses.Count);
            Assert.Contains(verses, v => v.VerseInf == "110-1" && v.VerseTranslation == "چون یاری خدا و پیروزی فرا رسد");

            Assert.Contains(lessons.GetLessonSarfRoles(lessonId), r => r.SarfWord == "رب" && r.TypeOfNoun == "صفت مشبهه");
            Clause withNahv = lessons.GetClauseWithWordsAndNahvs(lessonId).Single(c => c.ClauseId == 19);
            Assert.Equal("إذا جاء نصر الله", withNahv.Text);
            // Only words that have a nahv role carry one; the others are null.
            Assert.Equal(new[] { null, null, "فاعل", "مضاف الیه" }, withNahv.Words.Select(w => w.NahvRole));
            // QuranContents answers the same call for this lesson with all ten clauses.
            Assert.Equal(10, new QuranContents().GetClauseWithWordsAndNahvs(lessonId).Count);
            Assert.Contains(lessons.GetClauseWithWordsAndSarfRoles(lessonId), s => s.SarfWord == "جاء");
        }

        [Fact]
        public void AStrongLearnerTakesTheLessonAndExamOfTheLastLevel()
        {
            Library.LogInNewUser("secret1");
            Library.CreateProfile();
            PreTest preTest = new PreTest(Library.AppPath);
            QuestionList questions = preTest.Proceed(NoAnswers);
            // Keeps sending correct rounds until the test ends, capped at ten so a test that never
            // finishes fails at the null assert.
            for (int step = 0; questions != null && step < 10; step++)
                questions = preTest.Proceed(XmlFormatter.Serialize(questions.CorrectAnswers));
            Assert.Null(questions);
            // All-correct answers carry the learner to level 40, whose lesson uses ranks 391 to
            // 400.
            Assert.Equal(40, new Api.PersonalProfile(Library.AppPath).Get().InitialLevel);

            int lessonId = NextLessonAfterStageOne();
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            Assert.Equal(Enumerable.Range(391, 10), lessons.GetLessonSarfs(lessonId, false).Select(s => s.Rank));
            Assert.Equal(10, lessons.GetLessonClauses(lessonId, false).Count);
            Assert.Equal(10, lessons.GetLessonVerses(lessonId).Count);

            Exam exam = new Exam(Library.AppPath);
            QuestionList examQuestions = exam.GetExam(lessonId);
            exam.CorrectAnswers(lessonId, XmlFormatter.Serialize(examQuestions.CorrectAnswers));
            // Passing the exam of level 40 sets ExamPassed as at any other level.
            Assert.Equal(LearningProfileStatus.ExamPassed, new Api.LearningProfile().GetLearningProfile().Status);
        }

        /// <summary>
        /// A lesson needs ten clauses related to its level's sarfs (LessonManager.CreateLessonClauses loops until it has them).
        /// </summary>
        [Fact]
        public void EveryLevelHasTheClausesOfALesson()
        {
            Library.LogInNewUser("secret1");
            WordManager words = new WordManager();
            ClauseManager clauses = new ClauseManager();
            List<int> shortLevels = new List<int>();
            for (int level = 1; level <= 40; level++)
            {
                // GetSarfList(a, b) returns ranks a+1 to b, so level 3 asks for (20, 30) and gets
                // ranks 21 to 30.
                SarfList sarfs = words.GetSarfList(Authenticator.GetUserId(), level * 10 - 10, level * 10);
                // Short levels are collected rather than asserted one at a time, so a failure
                // names every level lacking ten sarfs or ten related clauses.
                if (sarfs.Count != 10 || clauses.GetRelativeClausesForSarfs(sarfs, 10).Count != 10)
                    shortLevels.Add(level);
            }
            Assert.Empty(shortLevels);
        }

        [Fact]
        public void ALessonTakesTheFewClausesItsSarfsHave()
        {
            NewLearnerAtLevelOne();
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            lessons.CreateNewLesson();
            int lessonId = (int)lessons.GetLastLessonId();
            SarfList rare = new WordManager().GetSarfList(Authenticator.GetUserId(), 127, 128);   // rank 128: one related clause
            // The rare sarf is added directly through LessonDal next to the lesson's own ten, and
            // stage one then gets a result for it alone.
            new LessonDal().AddLessonSarfs(lessonId, rare);

            Library.Finishes(() => lessons.ProcessStageOne(lessonId, new List<SarfMatchingResult> { new SarfMatchingResult(rare[0].SarfId, true) }, false));
            // With its one related clause, the lesson ends up holding just that single clause.
            Assert.Single(lessons.GetLessonClauses(lessonId, false));
        }

        /// <summary>
        /// The question makers of the pre-test and the exams, with fewer related clauses or sarf roles than they ask for.
        /// </summary>
        [Fact]
        public void QuestionsAreMadeFromTheFewClausesAndSarfsThereAre()
        {
            Library.LogInNewUser("secret1");
            Guid userId = Authenticator.GetUserId();
            TestManager tests = new TestManager(userId, Library.AppPath);
            WordManager words = new WordManager();

            SarfList rare = words.GetSarfList(userId, 127, 128);
            // Asked for four questions, the maker returns the one it can build from the single
            // related clause.
            Assert.Single(tests.GetFourChoiceClauseQuestionsForSarfs(rare, 4, 50));
            // With 8 requested, the single-choice maker returns none for this sarf.
            Library.Finishes(() => Assert.Empty(tests.GetSingleChoiceClauseQuestionsForSarfs(rare, 8, true)));

            QuestionList last = null;
            // With indexes 0 and 1 in the list, the one question made from ranks 1 to 3 asks about
            // the rank 3 sarf.
            Library.Finishes(() => last = tests.GetSingleChoiceQuestionsForSarfs(words.GetSarfList(userId, 0, 3), 1, false, new List<int> { 0, 1 }));
            Assert.Equal(words.GetSarfList(userId, 2, 3)[0].SarfWord, Assert.Single(last).QuestionText);

            // both words of clause 1 have their roles in a group of two: one other role is left for the wrong choices
            Clause bismillah = new Clause(1, "بسم الله", new WordList { new Word(1, "به نام", "بسم", null, 101), new Word(2, "خدا", "الله", null, 102) });
            Library.Finishes(() => Assert.Single(tests.GetFourChoiceQuestionsForNahvRoles(new ClauseList { bismillah }, 1)));
        }

        [Fact]
        public void SarfRoleQuestionsAreEachMadeOfTheirOwnRoles()
        {
            Library.LogInNewUser("secret1");
            TestManager tests = new TestManager(Authenticator.GetUserId(), Library.AppPath);
            SarfRoleList roles = new SarfRoleList();
            // Gathers the sarf roles of ten words into one list; the asserts check that the
            // questions do not all share one text.
            foreach (int wordId in new[] { 22, 88, 90, 91, 115, 127, 150, 185, 208, 247 })
                roles.AddRange(new QuranContents().GetWordSarfRoles(wordId));

            Assert.NotEqual(1, tests.GetCombinedFourChoiceQuestionsForSarfRoles(roles, 10).Select(q => q.QuestionText).Distinct().Count());
            Assert.NotEqual(1, tests.GetFourChoiceQuestionsForSarfRolesType2(roles, 10).Select(q => q.QuestionText).Distinct().Count());
            // Leaves 4 roles and asks for 4 questions, then leaves 3 and asks for 3.
            roles.RemoveRange(4, 6);
            Library.Finishes(() => tests.GetFourChoiceQuestionsForSarfRolesType2(roles, 4));
            roles.RemoveAt(3);
            Library.Finishes(() => tests.GetCombinedFourChoiceQuestionsForSarfRoles(roles, 3));
        }

        [Fact]
        public void StageOneRefusesAnswersThatDoNotMatchTheLesson()
        {
            NewLearnerAtLevelOne();
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            lessons.CreateNewLesson();
            int lessonId = (int)lessons.GetLastLessonId();
            SarfList sarfs = lessons.GetLessonSarfs(lessonId, false);

            // Ids shifted by 100 are not the lesson's sarfs, so stage one throws
            // InvalidArgumentException. The id lessonId + 1 throws InvalidRequestException
            // instead.
            List<SarfMatchingResult> answers = sarfs.Select(s => new SarfMatchingResult(s.SarfId + 100, true)).ToList();
            Assert.Throws<InvalidArgumentException>(() => lessons.ProcessStageOne(lessonId, answers, false));
            Assert.Throws<InvalidRequestException>(() => lessons.ProcessStageOne(lessonId + 1, answers, false));
            // Neither refused call changed the status.
            Assert.Equal(LearningProfileStatus.AwaitingSarfMatchingResults, new Api.LearningProfile().GetLearningProfile().Status);
        }

        [Fact]
        public void ALessonOfAnotherUserIsRefused()
        {
            int lessonId = LessonAfterStageOne();

            // A second user logs in, and the first user's lesson id is refused with
            // InvalidArgumentException by lessons and exams alike.
            Library.LogInNewUser("secret1");
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            Assert.Throws<InvalidArgumentException>(() => lessons.GetLessonSarfs(lessonId, false));
            Assert.Throws<InvalidArgumentException>(() => lessons.GetLessonVerses(lessonId));
            Assert.Throws<InvalidArgumentException>(() => new Exam(Library.AppPath).GetExam(lessonId));
        }

        [Fact]
        public void CreateNewLessonNeedsThePreTestOrAPassedExam()
        {
            Library.LogInNewUser("secret1");
            Library.CreateProfile();
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            // Without a finished pre-test, CreateNewLesson throws.
            Assert.Throws<InvalidRequestException>(() => lessons.CreateNewLesson());

            FailPreTestTwice();
            lessons.CreateNewLesson();
            // While the first lesson is open, a second CreateNewLesson is refused and the lesson
            // count stays at one.
            Assert.Throws<InvalidRequestException>(() => lessons.CreateNewLesson());
            Assert.Single(lessons.GetLessons());
        }

        [Fact]
        public void AnExamPassed()
        {
            int lessonId = LessonAfterStageOne();
            Exam exam = new Exam(Library.AppPath);

            QuestionList questions = exam.GetExam(lessonId);
            // An exam has 15 to 17 questions and one correct answer per question.
            Assert.InRange(questions.Count, 15, 17);
            Assert.Equal(questions.Count, questions.CorrectAnswers.Count);
            // Asking again before answering returns the same questions, and the status reads
            // ExamNotExpired.
            Assert.Equal(questions.Select(q => q.QuestionText), exam.GetExam(lessonId).Select(q => q.QuestionText));
            Assert.Equal(LearningProfileStatus.ExamNotExpired, new Api.LearningProfile().GetLearningProfile().Status);

            exam.CorrectAnswers(lessonId, XmlFormatter.Serialize(questions.CorrectAnswers));
            Assert.Equal(LearningProfileStatus.ExamPassed, new Api.LearningProfile().GetLearningProfile().Status);
            Triplet result = exam.ShowLastExamResult(Authenticator.GetUserId());
            // For an all-correct exam the triplet is (question count, 0, question count). The
            // failed exam in the next test has its wrong-answer count, 3, in Second.
            Assert.Equal(new object[] { questions.Count, 0, questions.Count }, new[] { result.First, result.Second, result.Third });

            ExamResult details = Assert.Single(exam.GetLessonExamsDetails(Authenticator.GetUserId()));
            Assert.Equal(lessonId, details.LessonId);
            Assert.Equal(questions.Count, details.Result.Count);
            // When every answer was right, each detail entry has equal Second and Third.
            Assert.All(details.Result, t => Assert.Equal(t.Second, t.Third));
            // An exam already passed cannot be answered again.
            Assert.Throws<InvalidRequestException>(() => exam.CorrectAnswers(lessonId, XmlFormatter.Serialize(questions.CorrectAnswers)));

            int second = NextLessonAfterStageOne();
            QuestionList secondQuestions = exam.GetExam(second);
            exam.CorrectAnswers(second, XmlFormatter.Serialize(secondQuestions.CorrectAnswers));
            ExamResultList both = exam.GetLessonExamsDetails(Authenticator.GetUserId());
            // Details list the lessons in order, each with one entry per question.
            Assert.Equal(new[] { lessonId, second }, both.Select(r => r.LessonId));
            Assert.Equal(new[] { questions.Count, secondQuestions.Count }, both.Select(r => r.Result.Count));
        }

        [Fact]
        public void AnExamFailedIsTakenAgain()
        {
            int lessonId = LessonAfterStageOne();
            Exam exam = new Exam(Library.AppPath);
            QuestionList questions = exam.GetExam(lessonId);

            AnswerList tooFew = new AnswerList { new FourChoiceAnswer(1) };
            // An answer list shorter than the question list throws InvalidArgumentException.
            Assert.Throws<InvalidArgumentException>(() => exam.CorrectAnswers(lessonId, XmlFormatter.Serialize(tooFew)));
            AnswerList answers = questions.CorrectAnswers;
            for (int i = 0; i < 3; i++)
                answers[i] = WrongAnswers(questions)[i];
            exam.CorrectAnswers(lessonId, XmlFormatter.Serialize(answers));

            // Three wrong answers fail the exam. The failed exam is left out of the details, and
            // no new lesson can be created.
            Assert.Equal(LearningProfileStatus.ExamFailed, new Api.LearningProfile().GetLearningProfile().Status);
            Triplet result = exam.ShowLastExamResult(Authenticator.GetUserId());
            Assert.Equal(3, result.Second);
            Assert.Empty(exam.GetLessonExamsDetails(Authenticator.GetUserId()));
            Assert.Throws<InvalidRequestException>(() => new LessonManager(Authenticator.GetUserId()).CreateNewLesson());

            // A new GetExam on the same lesson sets the status back to ExamNotExpired for a
            // retake.
            exam.GetExam(lessonId);
            Assert.Equal(LearningProfileStatus.ExamNotExpired, new Api.LearningProfile().GetLearningProfile().Status);
        }

        [Fact]
        public void Reports()
        {
            int first = LessonAfterStageOne();
            string userId = Authenticator.GetUserId().ToString();
            Exam exam = new Exam(Library.AppPath);
            QuestionList questions = exam.GetExam(first);
            exam.CorrectAnswers(first, XmlFormatter.Serialize(questions.CorrectAnswers));
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            lessons.CreateNewLesson();
            int second = (int)lessons.GetLastLessonId();
            // After the passed exam, the next lesson takes ranks 11 to 20.
            Assert.Equal(Enumerable.Range(11, 10), lessons.GetLessonSarfs(second, false).Select(s => s.Rank));

            Reports reports = new Reports();
            // Reports takes the user id as a string.
            Assert.Equal(new[] { first, second }, reports.GetAllLessons(userId));
            Assert.Equal(10, reports.GetLessonSarfs(first, false).Count);
            Assert.Equal(10, reports.GetLessonClauses(first, false).Count);
            Assert.NotEmpty(reports.GetLessonVerses(first));
            // Learned sarfs are summed up to each lesson: 10 after the first, 20 after the second.
            Assert.Equal(new object[] { first, 10, second, 20 }, reports.GetAllLearnedWordSarfsNoUptoEachLesson(userId).SelectMany(p => new[] { p.First, p.Second }));
            // The clause count reads 10 for each lesson.
            Assert.Equal(new object[] { 10, 10 }, reports.GetAllLearnedClausesNoUptoEachLesson(userId).Select(p => p.Second));
            Assert.Equal(reports.GetLessonVerses(first).Count, reports.GetAllLearnedVersesNoUptoEachLesson(userId)[1].Second);

            // Only the examined lesson appears in the exam report, with level 2 and the correct
            // and wrong counts of its last exam.
            LessonSummary summary = Assert.Single(reports.GetLessonExamReport(userId));
            Assert.Equal(first, summary.LessonId);
            Assert.Equal(2, summary.FinalLevel);
            Assert.Equal(questions.Count, summary.LastExamCorrects);
            Assert.Equal(0, summary.LastExamErrors);
        }

        /// <summary>
        /// Starts a pre-test and answers both rounds wrongly. The first round moves the last
        /// progress entry from 2 to 1, and the second ends the test with null, leaving level 1.
        /// </summary>
        private static PreTest FailPreTestTwice()
        {
            PreTest preTest = new PreTest(Library.AppPath);
            QuestionList questions = preTest.Proceed(NoAnswers);
            questions = preTest.Proceed(XmlFormatter.Serialize(WrongAnswers(questions)));
            Assert.Equal(1, preTest.GetProgress().Last());
            Assert.Null(preTest.Proceed(XmlFormatter.Serialize(WrongAnswers(questions))));
            return preTest;
        }

        /// <summary>
        /// Maps each correct choice v to v % 4 + 1, so 1 becomes 2, 2 becomes 3, 3 becomes 4 and 4
        /// becomes 1, which is never the correct choice for values 1 to 4.
        /// </summary>
        private static AnswerList WrongAnswers(QuestionList questions)
        {
            AnswerList answers = new AnswerList();
            foreach (FourChoiceAnswer correct in questions.CorrectAnswers)
                answers.Add(new FourChoiceAnswer((int)correct.AnswerValue % 4 + 1));
            return answers;
        }

        /// <summary>
        /// Leaves a logged-in user with a profile and a pre-test finished at level 1, ready for
        /// CreateNewLesson.
        /// </summary>
        private static void NewLearnerAtLevelOne()
        {
            Library.LogInNewUser("secret1");
            Library.CreateProfile();
            FailPreTestTwice();
        }

        /// <summary>
        /// A new learner's first lesson (level 1) after its sarf matching results: every other sarf matched.
        /// </summary>
        private static int LessonAfterStageOne()
        {
            NewLearnerAtLevelOne();
            return NextLessonAfterStageOne();
        }

        /// <summary>
        /// Creates the user's next lesson and sends stage one with the sarfs at even positions (0,
        /// 2, 4 and so on) matched and the rest not, giving the 70 and 30 scores checked in
        /// ALesson.
        /// </summary>
        private static int NextLessonAfterStageOne()
        {
            LessonManager lessons = new LessonManager(Authenticator.GetUserId());
            lessons.CreateNewLesson();
            int lessonId = (int)lessons.GetLastLessonId();
            SarfList sarfs = lessons.GetLessonSarfs(lessonId, false);
            lessons.ProcessStageOne(lessonId, sarfs.Select((s, i) => new SarfMatchingResult(s.SarfId, i % 2 == 0)).ToList(), false);
            return lessonId;
        }
    }
}
