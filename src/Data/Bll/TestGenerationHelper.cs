using System;
using Quran.Data.Dal.SqlServer;
using System.Data.SqlClient;
using Quran.Data;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Summary description for TestGenerationHelper.
    /// </summary>
    public class TestGenerationHelper
    {
        public TestGenerationHelper()
        {
        }

        /// <summary>
        /// Shuffles the choices of a question.
        /// </summary>
        /// <param name="q">The question to organize its choices to reveal at random.</param>
        /// <param name="corrAnswer">The original question's corrent answer which was at the first.</param>
        /// <returns>The choice id of the new corrent answer (because it's alwayes at the first in the database)</returns>
        public static int OrganizeQuestionChoices(Question q, int corrAnswer)
        {
            // The seed comes from a new Guid so that generators created within the same clock tick
            // do not repeat one sequence.
            Random rnd = new Random(Guid.NewGuid().GetHashCode());
            // ret is the 0-based index of the correct choice, kept up to date through every swap.
            int ret = corrAnswer - 1;

            for (int i = 0; i < q.Choices.Count; i++)
            {
                int temp = rnd.Next(0, q.Choices.Count);
                if (temp != i)
                {
                    // The correct choice moves with the swap. For example, with it at index 0 and
                    // i=0, temp=2, it ends at index 2.
                    if (i == ret)
                        ret = temp;
                    else if (temp == ret)
                        ret = i;

                    Choice tempChoice = q.Choices[i];
                    q.Choices[i] = q.Choices[temp];
                    q.Choices[temp] = tempChoice;
                }
            }
            // Back to the 1-based choice id that answers use.
            return ret + 1;

        }
    }




}
