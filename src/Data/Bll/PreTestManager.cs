/*
 * Runs an adaptive placement test that moves a user between levels 1 and 40 until it settles on a
 * starting level. GetQuestions is called repeatedly. A call with no answers seeds the test from
 * the personal-profile scores. Each later call grades the submitted answers against those saved by
 * the previous call and picks the next level. It then either returns new questions, or writes the
 * final level to the personal profile and returns null. The progress list and expected answers
 * live in UserSettings.Default between calls, so that order must be kept; Dispose clears both.
 */
using System;
using System.Collections.Generic;
using System.Web.Caching;


namespace Quran.Data.Bll
{
    public class PreTestManager : IDisposable
    {
        #region members
        private const int TEST_VALIDITY_HOURS = 6;
        private const int MAX_INCORR_ANSWERS = 2;
        private const int SARF_Q_COUNT = 3;
        private const int CLAUSE_Q_COUNT = 2;
        private const int SARF_Q_PER = 1;
        private const int CLAUSE_Q_PER_PERCENT = 50;
        private const int LEVEL_LOWER_BOUND = 1;
        private const int LEVEL_UPPER_BOUND = 40;

        private WordManager wm;
        private TestManager tm;
        private Guid userId;
        private Cache cache;
        private string progressKey;
        private string answersKey;
        private string appPath;
        #endregion

        #region methods
        /// <summary>
        /// Refuses to build unless the learning profile is still in the NoLessonPreTestNotTaken
        /// status, and TestManager and WordManager are only created once that check passes.
        /// </summary>
        public PreTestManager( Guid UserId, string appPath)
        {
            this.appPath = appPath;
            LearningProfileManager lpm = new LearningProfileManager();
            if (lpm.Get(UserId).Status != LearningProfileStatus.NoLessonPreTestNotTaken)
            {
                throw new InvalidRequestException("Pre-test can only be taken from users with status of " + LearningProfileStatus.NoLessonPreTestNotTaken.ToString());
            }
            userId = UserId;
            tm = new TestManager(userId, appPath);
            wm = new WordManager();
        }
        /// <summary>
        /// The progress list has a fixed layout. Index 0 is a signed stage counter: positive while
        /// passes build up, negative while failures build up. Indexes 1 and 2 hold -1 until the
        /// first failure after the first round, then the failed level and the level before it.
        /// Every index from 3 on is a visited level, with the current one last. Returns null
        /// whenever the test has finished.
        /// </summary>
        public QuestionList GetQuestions( AnswerList answers )
        {
            List<int> progress;
            int IL;
            QuestionList nextQuestions;
            EventManager eventManager;
            Event myEvent;
            //Initialization
            if(answers.Count == 0)
            {
                IL = GetUserInitialLevel();
                // Clears anything left from an earlier attempt before the new progress and answers
                // are stored.
                ResetPretestData();
                // Seeds stage 1, no failure recorded, then the initial level; for example, initial
                // level 10 gives [1, -1, -1, 10].
                progress= new List<int>();
                progress.Insert(0, 1);
                progress.Insert(1, -1);
                progress.Insert(2, -1);
                progress.Add(IL);
                UserSettings.Default.PreTestProgress = progress; 
                nextQuestions = GenerateQuestions(IL);
                // Saved so the next call can grade the user's answers against them.
                UserSettings.Default.PreTestCorrectAnswers = nextQuestions.CorrectAnswers;

                eventManager = new EventManager();
                myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Starting pre-test with the follwing intial level: " + IL, DateTime.Now);
                eventManager.Add(myEvent);
                return nextQuestions;
            }else{
                AnswerList correctAnswers = UserSettings.Default.PreTestCorrectAnswers;
                if (correctAnswers == null){
                    throw new InvalidRequestException("Could not find correct answer information.");
                }

                progress = UserSettings.Default.PreTestProgress as List<int>;
                if (progress == null)
                {
                    throw new InvalidRequestException("Could not find progress information.");
                }

                // Up to two wrong answers still count as a pass; three or more fail.
                bool QualificationMet = CanPassStage(answers, correctAnswers);
                int stageRising = progress[0];
                int currentLevel = progress[progress.Count - 1];
                int NextLevelIndex;
                int finishResult;
                int finalLevel;
                string debugMsg;
                int lvlInRangeCode, boundReached;
                if (QualificationMet)
                {//stage rising

                    //Part 1: go up with current stage and step
                    if(stageRising<0)
                       stageRising = 1;
                    // A pass after failures resets the stage to 1, and the step is twice the
                    // stage, so consecutive passes jump by 2, 4, 6. For example, from [1, -1, -1,
                    // 10] a pass gives 12 with stage 2, and another gives 16 with stage 3.
                    NextLevelIndex = currentLevel + 2*stageRising;
                    stageRising++;
                    
                    //Part 2: finish test code
                    if(FinishTest(progress,NextLevelIndex))
                    {
                        // The test ends once the next level would land on or cross an earlier
                        // visited level. The result is the midpoint of the first failed level and
                        // the current level, rounded down by integer division.
                        finishResult = progress[1]; //contains the earliest occured level that we failed.
                        finalLevel = (finishResult + currentLevel) / 2;
                        
                        SetUserLevel(finalLevel);
                        debugMsg = "";
                        // Progress values are joined as "a, b, " only for the logged event text.
                        foreach (int j in progress)
                        {
                            debugMsg += j + ", ";
                        }
                        eventManager = new EventManager();
                        myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Finishing with the following progress list: " + debugMsg, DateTime.Now);
                        eventManager.Add(myEvent);
                        
                    }else{ 
                        //Part 3: Inner bounds setting for new level
                        lvlInRangeCode = LevelIsInRange(NextLevelIndex);
                        // Only the upper bound is checked here, because a pass always moves upward
                        // by a positive step.
                        if (lvlInRangeCode == 2)// out of bounds above (41+ ), finish with the upper bound
                        {
                            
                            //user is too good, finish the test
                            SetUserLevel(LEVEL_UPPER_BOUND);
                            eventManager = new EventManager();
                            myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Finishing with the upper bound.", DateTime.Now);
                            eventManager.Add(myEvent);
                        }else{

                            //Part 4: Success
                            
                                progress[0]=stageRising;
                                // The new stage and level are written into the same list read from
                                // UserSettings, so the next call continues from them.
                                progress.Add(NextLevelIndex);
                                nextQuestions = GenerateQuestions(NextLevelIndex);
                                UserSettings.Default.PreTestCorrectAnswers = nextQuestions.CorrectAnswers;
                                debugMsg = "";
                                foreach (int j in progress)
                                {
                                    debugMsg += j + ", ";
                                }
                                eventManager = new EventManager();
                                myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Proceeding with the following progress list: " + debugMsg, DateTime.Now);
                                eventManager.Add(myEvent);
                                return nextQuestions;
                            

                        }
                    }
                    
                }else{
                    //if not passed
                    
                    //Part 1: special case check
                    if (progress.Count == 4)//special case[i.e. failed first go]
                    {
                        // Failing the very first round, with only one level recorded, steps that
                        // level down by one and retries there. The stage and failure slots stay
                        // untouched, so [1, -1, -1, 10] becomes [1, -1, -1, 9]. Dropping below 1
                        // ends the test at level 1.
                        progress[3]--; // decrement added item.
                        boundReached = LevelIsInRange(progress[3]);
                        if(boundReached == 1)//out of lower bounds
                        {
                            //finish with lower bound
                            SetUserLevel(LEVEL_LOWER_BOUND);
                                eventManager = new EventManager();
                                myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Finishing pre-test with the lower bound." + progress[3], DateTime.Now);
                                eventManager.Add(myEvent);
                        }else{
                            //start pre-test over
                            nextQuestions = GenerateQuestions(progress[3]);
                            UserSettings.Default.PreTestCorrectAnswers = nextQuestions.CorrectAnswers;
                            eventManager = new EventManager();
                            myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Starting pre-test over with the follwing intial level: " + progress[3], DateTime.Now);
                            eventManager.Add(myEvent);
                            return nextQuestions;
                        }
                    }else{//normal execution resumes here
                        if(progress[1] == -1)
                        {
                            // Only on the first failure after the first round: remember the failed
                            // level and the level passed just before it. For example, [3, -1, -1,
                            // 10, 12, 16] failing at 16 stores 16 and 12. Later failures leave
                            // these alone.
                            progress[1] = progress[progress.Count-1];
                            progress[2] = progress[progress.Count-2];
                        }
                        //Part 2: general case
                        //if stage rising is positive that means this is the first strike either in specia case or not
                        if (stageRising > 0)
                            stageRising =-1;

                        // Falling steps are 2*stage+1, that is -1, -3, -5. Failing at 16 gives 15
                        // with stage -2, and failing again at 15 gives 12.
                        NextLevelIndex = currentLevel + (2 * stageRising + 1);
                        stageRising--;
                        
                        //Part 3 : finish test code
                        if (FinishTest(progress, NextLevelIndex))
                        {
                            
                            // Ending after a failure uses the last passed level before the first
                            // failure. In the trace above, 12 is an old level, so the final level
                            // is (12 + 15) / 2 = 13.
                            finishResult = progress[2];
                            finalLevel = (finishResult + currentLevel) / 2;
                            SetUserLevel(finalLevel);

                            debugMsg = "";
                            foreach (int j in progress)
                            {
                                debugMsg += j + ", ";
                            }
                            eventManager = new EventManager();
                            myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Finishing with the following progress list: " + debugMsg, DateTime.Now);
                            eventManager.Add(myEvent);
                        }
                        else
                        { //if not
                            //Part 4:

                            progress[0] = stageRising;
                            progress.Add(NextLevelIndex);
                            nextQuestions = GenerateQuestions(NextLevelIndex);
                            UserSettings.Default.PreTestCorrectAnswers = nextQuestions.CorrectAnswers;
                            debugMsg = "";
                            foreach (int j in progress)
                            {
                                debugMsg += j + ", ";
                            }
                            eventManager = new EventManager();
                            myEvent = new Event(null, "PreTest Debugger", EventLevel.Information, EventPriority.Normal, null, "Proceeding with the following progress list: " + debugMsg, DateTime.Now);
                            eventManager.Add(myEvent);
                            return nextQuestions;
                        }
                    }
                }
            }
            // Reached only by branches that finished the test, since every continuing branch
            // returns its questions, so null means the final level has been saved.
            return null;
        }

        /// <summary>
        /// GenerateQeuestions generates the questions for the Levels it gets
        /// </summary>
        /// <param name="level">the level at which you want to generate te questions</param>
        private QuestionList GenerateQuestions(  int level )
        {
            // Level n maps to the word range bounded by 10(n-1) and 10n; for example, level 3 asks
            // for sarfs between 20 and 30.
            level *= 10;
            SarfList sList = wm.GetSarfList(userId, level - 10, level );
            QuestionList SQList = tm.GetFourChoiceQuestionsForSarfs(sList, SARF_Q_COUNT, SARF_Q_PER);
            QuestionList CQList = tm.GetFourChoiceClauseQuestionsForSarfs(sList, CLAUSE_Q_COUNT, CLAUSE_Q_PER_PERCENT);
            QuestionList Qs = new QuestionList(SQList.Count + CQList.Count);
            
            // The answer list takes the new question list's TestId. Answers are copied in the same
            // order as the questions, sarf ones first and then clause ones, so answer i lines up
            // with question i.
            AnswerList Ans = new AnswerList( SQList.CorrectAnswers.Count + CQList.CorrectAnswers.Count, Qs.TestId);
            //assumes both SQList.Correct and CQ.Correct have questions in same order as the Questionlist
            foreach(Question q in SQList)
            {
                Qs.Add(q);
            }
            foreach(Answer a in SQList.CorrectAnswers)
            {
                Ans.Add(a);
            }
            foreach(Question q in CQList)
            {
                Qs.Add(q);
            }
            foreach(Answer a in CQList.CorrectAnswers)
            {
                Ans.Add(a);
            }
            // Throws if the combined questions and answers differ in count, so a mismatched set is
            // never stored for grading.
            if (!(Ans.Count == Qs.Count))
              throw new Exception("Number of questions and correct answers do not match.");
            

            Qs.CorrectAnswers = Ans;
            
            return Qs;
        }
        /// <summary>
        /// Checks the proposed level against each earlier level, from index 3 up to but not
        /// including the current one. Returns true if it equals one, or if moving from the current
        /// level to it passes strictly across one. For example, with visited 10, 12, 16, current 15
        /// and next 12, it returns true. With only one level recorded, the loop does not run and it
        /// returns false.
        /// </summary>
        private bool FinishTest(List<int> progress, int nextLevel)
        {
            int currentLevel = progress[progress.Count - 1];
            //skips the stage and strike values and the current level
            for (int i = 3; i < progress.Count - 1; i++)
            {
                int oldLevel = progress[i];
                if (nextLevel == oldLevel ||
                    (nextLevel < oldLevel && currentLevel > oldLevel) || 
                    (nextLevel > oldLevel && currentLevel < oldLevel)) //landing on an old level OR crossing it going down or up
                    return true;

            }
            return false;
        }
        /// <summary>
        ///checks the answers for certian parameters before taking any transition acts
        /// </summary>
        /// <param name="userAnswers">deserialized user answers from request</param>
        /// <param name="corrAnswers">the backups for correct answers</param>
        private bool CanPassStage( AnswerList userAnswers,AnswerList corrAnswers)
        {
            int incorr = AnswerList.IncorrectAnswers(userAnswers, corrAnswers);
            if (incorr > MAX_INCORR_ANSWERS)
                return false;
            return true;
        }
        private int LevelIsInRange(int level)
        {
            
            // Returns 0 inside 1..40, 1 below the range and 2 above it; callers branch on these
            // codes.
            if (level >= LEVEL_LOWER_BOUND && level <= LEVEL_UPPER_BOUND)
            {// in bounds
                return 0;
            }
            else
                return (level < LEVEL_LOWER_BOUND) ? 1 : 2; // out of bounds lower or upper

        }
        private void ResetPretestData()
        {
            UserSettings.Default.PreTestCorrectAnswers = null;
            UserSettings.Default.PreTestProgress = null;
        }
        /// <summary>
        /// Returns the stored progress list in the layout described at GetQuestions, and throws
        /// when no test has been started.
        /// </summary>
        public List<int> GetProgress()
        {
            List<int> progress = UserSettings.Default.PreTestProgress as List<int>;
            if (progress == null)
            {
                throw new InvalidRequestException("Could not find progress information.");
            }
            return progress;
        }

        /// <summary>
        /// The weights (three at 1/9, three at 2/9) sum to 1, so the level is a weighted average of
        /// the six scores. For example, scores 3, 3, 3, 6, 6, 6 give 1 + 1 + 1... = 5. When the
        /// saving or reading score is missing, fixed scores are written through the API and the
        /// profile is read again.
        /// </summary>
        private int GetUserInitialLevel()
        {
            
            PersonalProfileManager ppm = new PersonalProfileManager();
            PersonalProfile pp = ppm.Get(userId);
            if (pp.SavingScore == null || pp.ReadingScore == null)
            {
                Quran.Api.PersonalProfile api = new Quran.Api.PersonalProfile(this.appPath);
                api.SetScores(1, 2, 0, 2, 2, 2);
                pp = ppm.Get(UserSettings.Default.UserId);
            }
                float savingScore = (float)pp.SavingScore * (1F / 9);
            float readingScore = (float)pp.ReadingScore * (1F / 9);
            float classesScore = (float)pp.ClassesScore * (1F / 9);
            float grammarScore = (float)pp.GrammarScore * (2F / 9);
            float wordsScore = (float)pp.WordsScore * (2F / 9);
            float hugeWordsScore = (float)pp.HugeWordsScore * (2F / 9);
            float level = savingScore + readingScore + classesScore + grammarScore + wordsScore + hugeWordsScore;

            return RoundFloat(level);
        }

        /// <summary>
        /// Read-modify-write of the personal profile; only InitialLevel is changed.
        /// </summary>
        private void SetUserLevel(int level)
        {
            PersonalProfileManager ppm = new PersonalProfileManager();

            PersonalProfile pp = ppm.Get(userId);
            pp.InitialLevel = level;
            ppm.Update(pp);
        }

        private int GetFirstMax(List<int> progress)
        {
            int max = progress[0];
            for (int i = 1; i < progress.Count; i++)
                if (progress[i] > max)
                    max = progress[i];
            return max;

        }

        private int GetSecondMax(List<int> progress)
        {
            int maxIndex = 0;
            for (int i = 1; i < progress.Count; i++)
                if (progress[i] > progress[maxIndex] )
                    maxIndex = i;
            int max = -1;
            for (int i = 0; i < progress.Count; i++)
                if ((i != maxIndex) && progress[i] > max)
                    max = progress[i];
            return max;
        }

        /// <summary>
        /// For non-negative values this rounds half up: 2.4 gives low 2 and high 2, so 2; 2.5 gives
        /// high 3, so 3.
        /// </summary>
        private int RoundFloat(float f)
        {
            int low = (int)f;
            int high = (int)(f + .5F);
            return high > low ? high : low;
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// After disposal, the stored data is gone, so the next GetQuestions call with answers
        /// throws until a call with no answers starts over.
        /// </summary>
        public void Dispose()
        {
            ResetPretestData();
        }

        #endregion
    }
}
