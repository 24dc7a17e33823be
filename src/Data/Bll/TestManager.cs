/*
 * Builds quiz question lists for sarf words, sarf roles, clauses and nahv roles. Each list is
 * returned as a QuestionList whose CorrectAnswers holds an AnswerList with one answer per
 * question, in the same order. The public builders pick items at random through GetRandomNumbers
 * or GetRandomNumber and put the correct choice first. They fill the wrong choices from
 * WordManager, ClauseManager, SarfRoleManager or NahvManager data, and record the index that
 * TestGenerationHelper.OrganizeQuestionChoices returns as the answer. The private helpers turn a
 * SarfRole's filled fields into hyphen-joined value strings or key strings, and MapToProperty maps
 * a key back to its value. The constructor's user id and application path are passed on to those
 * data calls.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;
using Quran.Data.Dal;
using Quran.Data.Dal.SqlServer;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using FSDirectory = Lucene.Net.Store.FSDirectory;

namespace Quran.Data.Bll
{
	public class TestManager
	{
		private WordManager wm;
		/// <summary>
		/// Passed as the first argument to GetRandomCorrelatives and GetRandomSarfList.
		/// </summary>
		private Guid userId;
        /// <summary>
        /// Handed to each new SarfRoleManager that is built to fetch wrong choices for role
        /// questions.
        /// </summary>
        private string appPath;
        /// <summary>
        /// Set only by GetSingleChoiceQuestionsForSarfs when it draws fresh indices. It holds the
        /// same list object that call used, because assigning a List copies the reference.
        /// </summary>
        private System.Collections.Generic.List<int> randomSarftmp;

        /// <summary>
        /// Read this after a fresh single-choice sarf call and pass it back as RandomSarfOfBeforeQ,
        /// and the next call skips those sarf indices.
        /// </summary>
        public List<int> RandomSarftmp
        {
            get { return randomSarftmp; }
            set { randomSarftmp = value; }
        }
        /// <summary>
        /// Stores the user id and path and creates the word manager; no data is read until a
        /// builder is called.
        /// </summary>
        public TestManager(System.Guid UserId, string appPath)
		{
			wm = new WordManager();
			userId = UserId;
            this.appPath = appPath;
		}

		/// <summary>
		/// Builds count four-choice questions from distinct random sarfs in sl, and the last
		/// persianToArabic of them run in the reverse direction. Example: count 10 with
		/// persianToArabic 3 gives seven questions that quote the word and offer meanings, then
		/// three that quote the meaning and offer words. Throws InvalidArgumentException when count
		/// exceeds sl.Count.
		/// </summary>
		public QuestionList GetFourChoiceQuestionsForSarfs(SarfList sl, int count,int persianToArabic)
		{
			if (count > sl.Count)
			{
				throw new InvalidArgumentException("Number of questions cannot be greater than number of sarfs.", "count");
			}

			QuestionList ql = new QuestionList(sl.Count);
			AnswerList al = new AnswerList(sl.Count);

			// Distinct indices into sl, so no sarf is asked twice in one list.
			List<int> nums = GetRandomNumbers(0, sl.Count, count);

            for(int i = 0; i < (nums.Count - persianToArabic); i++)
            {
                int num  = nums[i];
                Sarf sarf = sl[num];
                // Three related sarfs supply the wrong choices. If fewer than three come back, the
                // block below tops them up with random sarfs so the question can still be filled.
                SarfCorrelationList scl = wm.GetRandomCorrelatives(userId, sarf, 3);
                if (scl.Count < 3)
                {
                    EventManager em = new EventManager();
                    // Logs the shortfall as a critical event before topping up.
                    Event ev = new Event(null, "Quran.Data.Bll.TestManager", EventLevel.Critical, EventPriority.Error, null, "Failed to generate choices for sarf question. Sarf ID: " + sarf.SarfId + " Could only retrieve " + scl.Count + " correlatives. Using random sarfs from a random level instead.", DateTime.Now);
                    em.Add(ev);
                    int missingCount = 3 - scl.Count;
                    System.Random rnd = new Random(Guid.NewGuid().GetHashCode());
                    SarfList sl1;
                    // Next(1, 30) yields 1 to 29, so randNum is a multiple of ten from 10 to 290,
                    // and the range passed below starts ten below it. Example: a draw of 7 gives
                    // randNum 70 and the range 60 to 70.
                    int randNum = rnd.Next(1, 30) * 10;
                    sl1 = wm.GetRandomSarfList(userId, randNum - 10, randNum, missingCount);
                    foreach (Sarf randomSarf in sl1)
                    {
                        // Each random sarf becomes the Sarf2 side of a correlation, so the choice
                        // loop below reads it like a real correlative.
                        scl.Add(new SarfCorrelation(0, sarf, randomSarf, 0));
                    }

                }
                FourChoiceQuestion fc = new FourChoiceQuestion();
                ChoiceList cl = new ChoiceList(4);

                // The prompt quotes the sarf word, and the correct choice is its meaning.
                fc.QuestionText = "کدام گزینه معنای کلمه \"" + sarf.SarfWord + "\" را نشان میدهد؟";
                // Strips line breaks carried in by the inserted word so the prompt stays on one
                // line.
                fc.QuestionText = fc.QuestionText.Replace("\n", "");

                // The correct choice goes in position 1, and that position is handed to
                // OrganizeQuestionChoices. The index it returns is what the answer list records,
                // which keeps al aligned with ql.
                cl.AddChoice(1, new Choice(sarf.SarfMeaning));
                foreach (SarfCorrelation scor in scl)
                {
                    cl.Add(new Choice(scor.Sarf2.SarfMeaning));
                }

                fc.Choices = cl;
                int index = TestGenerationHelper.OrganizeQuestionChoices(fc, 1);
                al.Add(new FourChoiceAnswer(index));
                ql.Add(fc);
            }
            // The remaining indices form the meaning-to-word direction: the prompt quotes the
            // meaning and the choices are words.
            for (int i = (nums.Count - persianToArabic); i < nums.Count; i++)
            {
                int num  = nums[i];
                Sarf sarf = sl[num];
                SarfCorrelationList scl = wm.GetRandomCorrelatives(userId, sarf, 3);
                if (scl.Count < 3)
                {
                    EventManager em = new EventManager();
                    Event ev = new Event(null, "Quran.Data.Bll.TestManager", EventLevel.Critical, EventPriority.Error, null, "Failed to generate choices for sarf question. Sarf ID: " + sarf.SarfId + " Could only retrieve " + scl.Count + " correlatives. Using random sarfs from a random level instead.", DateTime.Now);
                    em.Add(ev);
                    int missingCount = 3 - scl.Count;
                    System.Random rnd = new Random(Guid.NewGuid().GetHashCode());
                    SarfList sl1;
                    // Here randNum stays 1 to 29 without scaling, so the range passed is randNum
                    // to randNum + 10. Example: 7 gives 7 to 17.
                    int randNum = rnd.Next(1, 30) ;
                    sl1 = wm.GetRandomSarfList(userId, randNum, randNum+10, missingCount);
                    foreach (Sarf randomSarf in sl1)
                    {
                        scl.Add(new SarfCorrelation(0, sarf, randomSarf, 0));
                    }

                }
                FourChoiceQuestion fc = new FourChoiceQuestion();
                ChoiceList cl = new ChoiceList(4);

                fc.QuestionText = "کدام گزینه معنای کلمه \"" + sarf.SarfMeaning + "\" را نشان میدهد؟";
                fc.QuestionText = fc.QuestionText.Replace("\n", "");

                cl.AddChoice(1, new Choice(sarf.SarfWord));
                foreach (SarfCorrelation scor in scl)
                {
                    cl.Add(new Choice(scor.Sarf2.SarfWord));
                }

                fc.Choices = cl;
                int index = TestGenerationHelper.OrganizeQuestionChoices(fc, 1);
                al.Add(new FourChoiceAnswer(index));
                ql.Add(fc);
            }
			ql.CorrectAnswers = al;
			return ql;
		}

        /// <summary>
        /// Builds count single-choice questions, each pairing one sarf's word with its meaning, and
        /// persianToArabic decides which side is the prompt. Every answer is
        /// SingleChoiceAnswer(true). Throws InvalidArgumentException when count exceeds sl.Count.
        /// </summary>
        public QuestionList GetSingleChoiceQuestionsForSarfs(SarfList sl, int count, bool persianToArabic, List<int> RandomSarfOfBeforeQ)
		{
			if (count > sl.Count)
			{
				throw new InvalidArgumentException("Number of questions cannot be greater than number of sarfs.", "count");
			}

            QuestionList ql = new QuestionList(sl.Count);
            AnswerList al = new AnswerList(sl.Count);
            List<int> nums = new List<int>();
            // With an earlier index list, indices are drawn one at a time and redrawn whenever
            // they hit that list or an index already picked. The loop ends only once count new
            // indices exist, so sl.Count must leave at least count indices outside the earlier
            // list.
            if (RandomSarfOfBeforeQ != null)
            {
                for(int i=0;i<count;i++)
                {
                    int num = GetRandomNumber(0, sl.Count);
                    bool DupOfBeforeQ = CheckDuplicateSarf(RandomSarfOfBeforeQ, num);
                    bool DupOfSoon = CheckDuplicateSarf(nums, num);
                    // A duplicate from either list undoes the step with i--, so the same slot is
                    // drawn again.
                    if (!DupOfBeforeQ && !DupOfSoon)
                        nums.Add(num);
                    else if ((DupOfBeforeQ&&DupOfSoon)||(!DupOfBeforeQ&&DupOfSoon)||(DupOfBeforeQ&&!DupOfSoon))
                        i--;
                }
                
            }
            else if (RandomSarfOfBeforeQ == null)
            {
                // Without an earlier list, the indices come from GetRandomNumbers and are kept in
                // randomSarftmp so a later call can exclude them.
                nums = GetRandomNumbers(0, sl.Count, count);
                randomSarftmp = nums;
            }
   
            for (int i = 0; i < nums.Count; i++)
            {
                int num = nums[i];
                Sarf sarf = sl[num];
                SingleChoiceQuestion sc = new SingleChoiceQuestion();
                ChoiceList cl = new ChoiceList(1);

                // When persianToArabic is true, the prompt shows the meaning and the word is
                // expected; when false, the prompt shows the word and the meaning is expected.
                sc.QuestionText = persianToArabic ? sarf.SarfMeaning : sarf.SarfWord;
                cl.AddChoice(1, new Choice(persianToArabic ? sarf.SarfWord : sarf.SarfMeaning));

                sc.Choices = cl;
                al.Add(new SingleChoiceAnswer(true));
                ql.Add(sc);
            }
            ql.CorrectAnswers = al;
            return ql;
		}
        /// <summary>
        /// Linear scan that returns true when randSarf occurs anywhere in list; an empty list gives
        /// false.
        /// </summary>
        public bool CheckDuplicateSarf(List<int> list, int randSarf)
        {
            bool ret = false;
            foreach (int id in list)
            {
                if (id == randSarf)
                    ret = true;
            }
            return ret;
        }

		/// <summary>
		/// Builds four-choice questions from up to max clauses related to sl. The last
		/// persianToArabicPercent percent of them are reversed, so they quote the meaning and offer
		/// clause texts.
		/// </summary>
		public QuestionList GetFourChoiceClauseQuestionsForSarfs(SarfList sl, int max, int persianToArabicPercent)
		{
			ClauseManager cm = new ClauseManager();
			QuestionList ql = new QuestionList();
			AnswerList al = new AnswerList();

            // Requests 2 * max related clauses, then keeps at most the first max, so fewer than
            // max questions result when fewer clauses exist.
            ClauseList fixedCl = cm.GetRelativeClausesForSarfs(sl, 2 * max);
			
            ClauseList sortedCl = new ClauseList();
			for( int i = 0; i < max && i < fixedCl.Count; i++)
			{
				sortedCl.Add(fixedCl[i]);
			}
			// Integer division rounds down. Example: 7 clauses at 30 percent give 210 / 100 = 2
			// reversed questions, which leaves 5 meaning questions first.
			int persianToArabicCount = (sortedCl.Count * persianToArabicPercent) / 100;
            for( int i = 0; i < (sortedCl.Count - persianToArabicCount); i++)
            {
				// GetRandomClauseList supplies the three wrong choices for each question.
				ClauseList cl = cm.GetRandomClauseList(3);
				ChoiceList chl = new ChoiceList();

                chl.AddChoice(1, new Choice(sortedCl[i].Meaning));

				foreach( Clause c in cl)
				{
					chl.Add(new Choice(c.Meaning));
				}

                // The prompt quotes the clause text, and the choices are meanings with the correct
                // one first.
                FourChoiceQuestion fc = new FourChoiceQuestion("کدام گزینه معنای عبارت \"" + sortedCl[i].Text + "\"میباشد؟ ", chl);
				int index = TestGenerationHelper.OrganizeQuestionChoices(fc, 1);
                
				al.Add(new FourChoiceAnswer(index));
				ql.Add(fc);
            }
            for (int i = (sortedCl.Count - persianToArabicCount); i < sortedCl.Count; i++)
            {
                ClauseList cl = cm.GetRandomClauseList(3);
                ChoiceList chl = new ChoiceList();

                // Reversed direction: the choices are clause texts and the prompt quotes the
                // meaning.
                chl.AddChoice(1, new Choice(sortedCl[i].Text));

                foreach (Clause c in cl)
                {
                    chl.Add(new Choice(c.Text));
                }

                FourChoiceQuestion fc = new FourChoiceQuestion("کدام گزینه معنای عبارت \"" + sortedCl[i].Meaning + "\"میباشد؟ ", chl);
                int index = TestGenerationHelper.OrganizeQuestionChoices(fc, 1);

                al.Add(new FourChoiceAnswer(index));
                ql.Add(fc);
            }
			ql.CorrectAnswers = al;
			return ql;
		}

        /// <summary>
        /// Builds single-choice clause questions from a pool of related clauses. max is overwritten
        /// with 8 below, so the pool holds at most eight. When persianToArabic is true the builder
        /// uses the front of the pool (indices 0 to Count - 5); when false it uses indices 4
        /// onward. With eight clauses, the two directions therefore use separate halves of four.
        /// </summary>
        public QuestionList GetSingleChoiceClauseQuestionsForSarfs(SarfList sl, int max, bool persianToArabic)
		{
			ClauseManager cm = new ClauseManager();
			QuestionList ql = new QuestionList();
			AnswerList al = new AnswerList();

            // The first fetch asks for 16 clauses, so a pool larger than eight is trimmed by the
            // loop below.
            ClauseList fixedCl = cm.GetRelativeClausesForSarfs(sl, 16);
            max = 8;//seted manual
            int increaser=0;
            // Repeats until exactly eight clauses are held, or until a re-fetch stops growing the
            // pool.
            while (fixedCl.Count!=max)
            {

                if (fixedCl.Count < max)
                {
                    // fark is the shortfall, and the re-fetch asks for 8 plus (increaser + 1)
                    // times it. The break fires when the new count is not above the previous one.
                    // Example: 5 clauses give fark 3 and a request for 11; if 5 come back again, 5
                    // <= 8 - 3 ends the loop with five.
                    int fark = max - fixedCl.Count;
                    fixedCl = cm.GetRelativeClausesForSarfs(sl, max + ((increaser + 1) * fark));
                    increaser++;
                    if (fixedCl.Count <= max - fark)
                        break;   // the sarfs have no more related clauses
                }
                else if (fixedCl.Count > max)
                {
                    // Removes the surplus from the end, keeping the front of the list in the order
                    // it was returned.
                    int fark = fixedCl.Count - max;
                    for (int i = 0; i < fark; i++)
                    {
                        fixedCl.RemoveAt(fixedCl.Count - 1);
                    } 
                }
            }
            if (persianToArabic)
            {
                // In this branch the ternaries always take the persianToArabic side: the prompt is
                // the meaning and the choice is the text. With four or fewer clauses this loop
                // yields no questions.
                for (int i = 0; i < fixedCl.Count - 4; i++)
                {
                    ChoiceList chl = new ChoiceList();
                    chl.AddChoice(1, new Choice(persianToArabic ? fixedCl[i].Text : fixedCl[i].Meaning));
                    SingleChoiceQuestion sc = new SingleChoiceQuestion(persianToArabic ? fixedCl[i].Meaning : fixedCl[i].Text, chl);
                    al.Add(new SingleChoiceAnswer(true));
                    ql.Add(sc);
                }
                ql.CorrectAnswers = al;
                return ql;
            }
            else if (!persianToArabic)
            {
                // Here the prompt is the text and the choice is the meaning. Starting at index 4
                // means four or fewer clauses give no questions.
                for( int i = 4; i < fixedCl.Count; i++)
                {
                    ChoiceList chl = new ChoiceList();
                    chl.AddChoice(1, new Choice(persianToArabic ? fixedCl[i].Text : fixedCl[i].Meaning));
                    SingleChoiceQuestion sc = new SingleChoiceQuestion(persianToArabic ? fixedCl[i].Meaning : fixedCl[i].Text, chl);
                    al.Add(new SingleChoiceAnswer(true));
                    ql.Add(sc);
                }
                ql.CorrectAnswers = al;
                return ql;
            }
            else
            {
                return null;
            }
		}

		/// <summary>
		/// Builds count questions, each naming three distinct random roles and asking for one
		/// randomly chosen property of each. Throws InvalidArgumentException when count exceeds
		/// srl.Count. srl must hold at least three roles so that GetRandomNumbers can find three
		/// distinct indices.
		/// </summary>
		public QuestionList GetCombinedFourChoiceQuestionsForSarfRoles(SarfRoleList srl, int count)
		{
			if (count > srl.Count)
			{
				throw new InvalidArgumentException("Number of questions cannot be greater than number of sarf roles.", "count");
			}
			QuestionList ql = new QuestionList(srl.Count);
			AnswerList al = new AnswerList(srl.Count);
			for(int i = 0; i < count; i++)
			{
                // A fresh draw for each question, so roles may repeat across questions but not
                // within one.
                List<int> rndInt = GetRandomNumbers(0, srl.Count, 3);
                int num1 = rndInt[0];
                int num2 = rndInt[1];
                int num3 = rndInt[2];
				SarfRole role1 = srl[num1];
				SarfRole role2 = srl[num2];
				SarfRole role3 = srl[num3];
				FourChoiceQuestion fq = new FourChoiceQuestion();
				ChoiceList cl = new ChoiceList(4);

				fq.QuestionText = "کدام گزینه نقش صرفی \"" + role1.SarfWord + "، " + role2.SarfWord + " و " + role3.SarfWord + "\" را نشان میدهد؟";
				fq.QuestionText = fq.QuestionText.Replace("\n", "");				

				// Each item is a key such as type_of_word, picked from that role's filled fields.
				string item1 = GetRandomRoleItem(role1);
                string item2 = GetRandomRoleItem(role2);
				string item3 = GetRandomRoleItem(role3);
                // The correct choice shows the three values joined by " ، ". choice joins the
                // three keys with "-", and that key string is what
                // GetRandomChoicesForSarfRolesQuestions receives.
                string choice1 = MapToProperty(item1, role1) + " ، " + MapToProperty(item2, role2)+" ، "+MapToProperty(item3, role3);
				string choice = item1 + "-" + item2+"-"+item3;
                cl.AddChoice(1, new Choice(choice1));
				List<string> RandomChoiceItems = new List<string>();
                RandomChoiceItems.Add(choice1);
				// Each pass asks for one wrong choice and passes the choices used so far. An empty
				// string repeats the pass through j--, so the loop runs until three non-empty
				// wrong choices are added.
				for(int j = 0; j < 3; j++)
				{
					
					String randChoice = new SarfRoleManager(appPath).GetRandomChoicesForSarfRolesQuestions(choice, RandomChoiceItems);
					if(randChoice != "")
					{
						RandomChoiceItems.Add(randChoice);
						cl.Add(new Choice(randChoice));
					}
					else
						j--;
				}

				fq.Choices = cl;
                int index = TestGenerationHelper.OrganizeQuestionChoices(fq, 1);
				al.Add(new FourChoiceAnswer(index));
				ql.Add(fq);
			}
			ql.CorrectAnswers = al;
			return ql;
		}

		/// <summary>
		/// Builds one question for each of count distinct random roles, asking which value string
		/// describes that role's word. Throws InvalidArgumentException when count exceeds
		/// srl.Count.
		/// </summary>
		public QuestionList GetFourChoiceQuestionsForSarfRolesType1(SarfRoleList srl, int count)
		{
			if (count > srl.Count)
			{
				throw new InvalidArgumentException("Number of questions cannot be greater than number of sarf roles.", "count");
			}
			QuestionList ql = new QuestionList(srl.Count);
			AnswerList al = new AnswerList(srl.Count);

			//select random sarf roles
			List<int> nums = GetRandomNumbers(0, srl.Count, count);
			for(int i = 0; i < nums.Count; i++)
			{
				int num = nums[i];
				SarfRole role = srl[num];
				FourChoiceQuestion fc = new FourChoiceQuestion();
				ChoiceList cl = new ChoiceList(4);

                fc.QuestionText = "  کدام گزینه نقش صرفی کلمه \""+ role.SarfWord + "\" را نشان میدهد؟";
				fc.QuestionText = fc.QuestionText.Replace("\n", "");

				// choice is the role's value string. items is the key string for the same fields
				// in the same order, and it is handed to SarfRoleManager to get the wrong choices.
				string choice = GetTrueChoiceSarfRoleItems(role);
                string items=GetSarfRoleItemsForChoices(role);
				cl.AddChoice(1, new Choice(choice));
				
				List<string> RandomChoiceItems = new List<string>();
				RandomChoiceItems.Add(choice);
				for(int j = 0; j < 3; j++)
				{
					// Same retry pattern as the combined builder, but using this one role's full
					// key string.
					String randChoice = new SarfRoleManager(appPath).GetRandomChoicesForSarfRolesQuestions(items, RandomChoiceItems); 
					if(randChoice != "")
					{
						RandomChoiceItems.Add(randChoice);
						cl.Add(new Choice(randChoice));
					}
					else
						j--;
				}

				fc.Choices = cl;
                int index = TestGenerationHelper.OrganizeQuestionChoices(fc, 1);
				al.Add(new FourChoiceAnswer(index));
				ql.Add(fc);
			}
			ql.CorrectAnswers = al;
			return ql;
		}

		/// <summary>
		/// Builds count questions, each showing one role's value string and offering the words of
		/// four distinct random roles; the first role's word is the correct one. Throws
		/// InvalidArgumentException when count exceeds srl.Count. srl must hold at least four roles
		/// so that GetRandomNumbers can finish.
		/// </summary>
		public QuestionList GetFourChoiceQuestionsForSarfRolesType2(SarfRoleList srl, int count)
		{
			if (count > srl.Count)
			{
				throw new InvalidArgumentException("Number of questions cannot be greater than number of sarf roles.", "count");
			}
			QuestionList ql = new QuestionList(srl.Count);
			AnswerList al = new AnswerList(srl.Count);
            for(int i = 0; i < count; i++)
			{
                // Four distinct indices for each question, so the four offered words come from
                // different roles.
                List<int> rndInt = GetRandomNumbers(0, srl.Count, 4);
                int rndn = rndInt[0];
                int rndn1 = rndInt[1];
                int rndn2 = rndInt[2];
                int rndn3 = rndInt[3];

				SarfRole role = srl[rndn];
				SarfRole role1 = srl[rndn1];
				SarfRole role2 = srl[rndn2];
				SarfRole role3 = srl[rndn3];
				FourChoiceQuestion fc = new FourChoiceQuestion();
				ChoiceList cl = new ChoiceList(4);

				// Uses the same value string that GetTrueChoiceSarfRoleItems builds.
				fc.QuestionText = "نقش صرفی \"" + GetSarfRoleItemsForChoicesWithValue(role) + "\" با کدام گزینه منطبق است؟ ";
				cl.AddChoice(1, new Choice(role.SarfWord));

				cl.Add(new Choice(role1.SarfWord));
				cl.Add(new Choice(role2.SarfWord));
				cl.Add(new Choice(role3.SarfWord));
				
				
				fc.Choices = cl;
                int index = TestGenerationHelper.OrganizeQuestionChoices(fc, 1);
				al.Add(new FourChoiceAnswer(index));
				ql.Add(fc);
			}
			ql.CorrectAnswers = al;
			return ql;
		}

		/// <summary>
		/// Builds a single question about one random word in one random clause of cl. The correct
		/// choice lists every role text tied to that word, and the three wrong choices combine
		/// random entries from the NahvGroup fetched for each role. Throws InvalidArgumentException
		/// when count exceeds cl.Count.
		/// </summary>
		public QuestionList GetFourChoiceQuestionsForNahvRoles(ClauseList cl, int count)
		{
			if (count > cl.Count)
			{
				throw new InvalidArgumentException("Number of questions cannot be greater than number of clause list.", "count");
			}
			QuestionList ql = new QuestionList(cl.Count);
			AnswerList al = new AnswerList(cl.Count);
			FourChoiceQuestion fq = new FourChoiceQuestion();
			ChoiceList clist = new ChoiceList(4);
			
			//1)random script
			int crand = GetRandomNumber(0, cl.Count);
			Clause clause = cl[crand];
			WordList wl = clause.Words;
			//2)random script
			int wrand = GetRandomNumber(0, wl.Count);
			Word word = wl[wrand];
			int wordId = word.Id;
			//get related roles
			List<Pair> RelatedRolesList = new NahvManager().GetTabloidItemForWordNahvRoles(wordId);
			List<NahvGroup> nahvGroup = new List<NahvGroup>();
			string nahvGroupItem = "";
			int incr = 0;
			// Joins every Second with "،", leaving no separator after the last, and fetches one
			// NahvGroup per pair, so nahvGroup lines up with RelatedRolesList. Example: two pairs
			// give "A،B".
			foreach (Pair p in RelatedRolesList)
			{
				incr++;
				if (incr < RelatedRolesList.Count)
					nahvGroupItem = nahvGroupItem+p.Second+"،";
				else
					nahvGroupItem = nahvGroupItem + p.Second;
				LessonDal lDal = new LessonDal();
				nahvGroup.Add(lDal.GetNahvGroup((int)p.First));
			}
			
			//make question
			fq.QuestionText = "نقش یا نقش های کلمه \"" + word.WordText + "\" در عبارت \"" + clause.Text + "\" کدام گزینه میباشد؟   ";
			clist.AddChoice(1, new Choice(nahvGroupItem));
			

			string RandomchoicesOne = "";
			string RandomchoicesTwo = "";
			string RandomchoicesThree = "";
			int incri = 0;
			foreach (NahvGroup ng in nahvGroup)
			{
				incri++;
				NahvList nahvList = ng.NahvList;
				// Drops entries whose description equals the whole correct string, so a word with
				// a single role does not see that role offered again inside a wrong choice.
				for (int i = 0; i < nahvList.Count; i++)
				{
					Nahv nahvNew = nahvList[i];
					if (nahvNew.RoleTabloidDescription == nahvGroupItem)
						nahvList.RemoveAt(i);
				}
				// Up to three distinct positions are drawn, so a group with fewer entries adds to
				// fewer of the wrong choices.
				List<int> randList = GetRandomNumbers(0, nahvList.Count, Math.Min(3, nahvList.Count));
				// Every group except the last appends a trailing "،", and the last appends none.
				// Example: two groups that pick A1, A2, A3 and B1, B2, B3 give "A1،B1", "A2،B2"
				// and "A3،B3".
				if (incri < nahvGroup.Count)
				{
					for (int i = 0; i < randList.Count; i++)
					{
						switch (i)
						{
							case 0:
								RandomchoicesOne = RandomchoicesOne + nahvList[randList[0]].RoleTabloidDescription + "،";
								break;
							case 1:
								RandomchoicesTwo = RandomchoicesTwo + nahvList[randList[1]].RoleTabloidDescription + "،";
								break;
							case 2:
								RandomchoicesThree = RandomchoicesThree + nahvList[randList[2]].RoleTabloidDescription + "،";
								break;
							default:
								throw new ArgumentException();
						}

					}
				}
				else
				{
					for (int i = 0; i < randList.Count; i++)
					{
						switch (i)
						{
							case 0:
								RandomchoicesOne +=nahvList[randList[0]].RoleTabloidDescription ;
								break;
							case 1:
								RandomchoicesTwo += nahvList[randList[1]].RoleTabloidDescription;
								break;
							case 2:
								RandomchoicesThree +=nahvList[randList[2]].RoleTabloidDescription;
								break;
							default:
								throw new ArgumentException();
						}

					}
				}
			}
			// The three built strings become the wrong choices in fixed order;
			// OrganizeQuestionChoices is then told the correct one is at position 1.
			clist.Add(new Choice(RandomchoicesOne));
			clist.Add(new Choice(RandomchoicesTwo));
			clist.Add(new Choice(RandomchoicesThree));
			



			fq.Choices = clist;
			int index = TestGenerationHelper.OrganizeQuestionChoices(fq, 1);
			al.Add(new FourChoiceAnswer(index));

			ql.Add(fq);
			ql.CorrectAnswers = al;
			return ql;
		}

		/// <summary>
		/// Returns count distinct integers from from (inclusive) to upto (exclusive), redrawing any
		/// repeat. Example: (0, 5, 3) could give [4, 0, 2]. count 0 returns an empty list. The loop
		/// ends only when the range holds at least count values.
		/// </summary>
		private List<int> GetRandomNumbers(int from, int upto, int count)
		{
			// Seeding from a new Guid's hash gives each call its own seed. Instances created in
			// quick succession therefore do not share a sequence, as tick-count seeds can.
			Random rnd = new Random(Guid.NewGuid().GetHashCode());
			List<int> temp = new List<int>();

			while (temp.Count < count)
			{
				int num = rnd.Next(from, upto);
				if (!temp.Contains(num))
					temp.Add(num);
			}
			return temp;
		}
		/// <summary>
		/// Returns one value from from to upto - 1, using its own Guid-based seed. Random.Next
		/// returns from when the bounds are equal and throws ArgumentOutOfRangeException when upto
		/// is below from.
		/// </summary>
		private int GetRandomNumber(int from, int upto)
		{
			Random rnd = new Random(Guid.NewGuid().GetHashCode());
			return rnd.Next(from, upto);
		}
		/// <summary>
		/// Joins the role's non-empty string fields with "-" in a fixed order: Type, Adad, Gender,
		/// MaloomMajhoolVerb, MotMokhGhVerb, TypeOfNoun, Baab, Mabnaa. It then adds a label for
		/// each nullable flag that is set. Only Type goes in without a leading "-". Example: Type
		/// "X", Gender "Y" and NakareOrMoarrefeh true give "X-Y-نکره".
		/// </summary>
		private string GetTrueChoiceSarfRoleItems(SarfRole role)
		{
			string gholeb = "";
			
			if (role.Type != "")
				gholeb = gholeb + role.Type;
			if (role.Adad != "")
				gholeb = gholeb + "-" + role.Adad;
			if (role.Gender != "")
				gholeb = gholeb + "-" + role.Gender;
			if (role.MaloomMajhoolVerb != "")
				gholeb = gholeb + "-" + role.MaloomMajhoolVerb;
			if (role.MotMokhGhVerb != "")
				gholeb = gholeb + "-" + role.MotMokhGhVerb;
			if (role.TypeOfNoun != "")
				gholeb = gholeb + "-" + role.TypeOfNoun;
			if (role.Baab != "")
				gholeb = gholeb + "-" + role.Baab;

            if (role.Mabnaa != "")
                gholeb = gholeb + "-" + role.Mabnaa;
			// A null Nullable<bool> formats as an empty string, so this test passes only when the
			// flag has a value. True adds one label and false adds the other.
			if (role.NakareOrMoarrefeh.ToString() != "" || role.NakareOrMoarrefeh.HasValue)
			{
				if (role.NakareOrMoarrefeh.GetValueOrDefault()==true && role.NakareOrMoarrefeh.HasValue)
					gholeb = gholeb + "-نکره";
				else if (role.NakareOrMoarrefeh.GetValueOrDefault() == false&& role.NakareOrMoarrefeh.HasValue)
					gholeb = gholeb + "-معرفه";
			}
			if (role.MoshtaghOrJamed.ToString() != "" || role.MoshtaghOrJamed.HasValue)
			{
				if (role.MoshtaghOrJamed.GetValueOrDefault() == true && role.MoshtaghOrJamed.HasValue)
					gholeb = gholeb + "-مشتق";
				else if (role.MoshtaghOrJamed.GetValueOrDefault() == false && role.MoshtaghOrJamed.HasValue)
					gholeb = gholeb + "-جامد";
			}
			return gholeb;
			
		}
		/// <summary>
		/// Builds the key string for the same fields, in the same order, as the value string.
		/// Example: Type and Gender set with MoshtaghOrJamed false give
		/// "type_of_word-gender_of_word-moshtagh_jamed". Each key is one that MapToProperty
		/// accepts.
		/// </summary>
		private string GetSarfRoleItemsForChoices(SarfRole role)
		{
			String q = "";
			if (role.Type != "")
				q = q + "type_of_word";
			if (role.Adad != "")
				q = q + "-adad_of_word";
			if (role.Gender != "")
				q = q + "-gender_of_word";
			if (role.MaloomMajhoolVerb != "")
				q = q + "-maloom_majhool_verb";
			if (role.MotMokhGhVerb != "")
				q = q + "-mot_mokh_gh_verb";
			if (role.TypeOfNoun != "")
				q = q + "-type_of_noun";
			if (role.Baab != "")
				q = q + "-baab_of_word";

            if (role.Mabnaa != "")
                q = q + "-mabnaa";
			
			if (role.NakareOrMoarrefeh.ToString() != "" || role.NakareOrMoarrefeh.HasValue)
				q = q + "-nakare_moarrefeh";
			if (role.MoshtaghOrJamed.ToString() != "" || role.MoshtaghOrJamed.HasValue)
				q = q + "-moshtagh_jamed";
			return q;
			
		}
		/// <summary>
		/// Produces the same string as GetTrueChoiceSarfRoleItems for any given role.
		/// </summary>
		private string GetSarfRoleItemsForChoicesWithValue(SarfRole role)
		{
			string nq = "";

			if (role.Type != "")
				nq = nq + role.Type;
			if (role.Adad != "")
				nq = nq + "-" + role.Adad;
			if (role.Gender != "")
				nq = nq + "-" + role.Gender;
			if (role.MaloomMajhoolVerb != "")
				nq = nq + "-" + role.MaloomMajhoolVerb;
			if (role.MotMokhGhVerb != "")
				nq = nq + "-" + role.MotMokhGhVerb;
			if (role.TypeOfNoun != "")
				nq = nq + "-" + role.TypeOfNoun;
			if (role.Baab != "")
				nq = nq + "-" + role.Baab;

            if (role.Mabnaa != "")
                nq = nq + "-" + role.Mabnaa;
			if (role.NakareOrMoarrefeh.ToString() != "" || role.NakareOrMoarrefeh.HasValue)
			{
				if (role.NakareOrMoarrefeh.GetValueOrDefault() == true && role.NakareOrMoarrefeh.HasValue)
					nq = nq + "-نکره";
				else if (role.NakareOrMoarrefeh.GetValueOrDefault() == false && role.NakareOrMoarrefeh.HasValue)
					nq = nq + "-معرفه";
			}
			if (role.MoshtaghOrJamed.ToString() != "" || role.MoshtaghOrJamed.HasValue)
			{
				if (role.MoshtaghOrJamed.GetValueOrDefault() == true && role.MoshtaghOrJamed.HasValue)
					nq = nq + "-مشتق";
				else if (role.MoshtaghOrJamed.GetValueOrDefault() == false && role.MoshtaghOrJamed.HasValue)
					nq = nq + "-جامد";
			}
			return nq;
		}
		/// <summary>
		/// Turns one key from GetSarfRoleItemsForChoices back into the role's value; an unknown key
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private string MapToProperty(string item, SarfRole role)
		{
			switch (item)
			{
				case "type_of_word":
					return role.Type;

				case "adad_of_word":
					return role.Adad;

				case "gender_of_word":
					return role.Gender;

				case "maloom_majhool_verb":
					return role.MaloomMajhoolVerb;

				case "mot_mokh_gh_verb":
					return role.MotMokhGhVerb;

				case "type_of_noun":
					return role.TypeOfNoun;

				case "baab_of_word":
					return role.Baab;

                case "mabnaa":
                    return role.Mabnaa;

				case "nakare_moarrefeh":
					// True gives one label, and false with a value gives the other. With no value,
					// the text of a new InvalidArgumentException is returned as the result instead
					// of being thrown; the moshtagh_jamed case below follows the same pattern.
					if (role.NakareOrMoarrefeh.GetValueOrDefault())
						return "نکره";
					if (!role.NakareOrMoarrefeh.GetValueOrDefault() && role.NakareOrMoarrefeh.HasValue)
						return "معرفه";
					return new InvalidArgumentException("Invalid value for NakareOrMoarrefeh filed", "nakare_moarrefeh").ToString();
				case "moshtagh_jamed":
					if (role.MoshtaghOrJamed.GetValueOrDefault() == true)
						return "مشتق";
					if (role.MoshtaghOrJamed.GetValueOrDefault() == false && role.MoshtaghOrJamed.HasValue)
						return "جامد";
					return new InvalidArgumentException("Invalid value for MoshtaghOrJamed filed", "MoshtaghOrJamed").ToString();
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// Splits the role's key string on "-" and returns the entry at one random position.
		/// </summary>
		private string GetRandomRoleItem(SarfRole role)
		{
			String items = GetSarfRoleItemsForChoices(role);
			String[] itemList = items.Split('-');
			List<int> picked = GetRandomNumbers(0, itemList.GetLength(0), 1);
			return itemList[picked[0]];
		}

	}
}
