using System;
using System.Collections.Generic;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Makes the wrong choices of sarf role questions.
    /// </summary>
    public class SarfRoleManager
    {
        /// <summary>
        /// The values each sarf role item (named as in TestManager) can take.
        /// </summary>
        private static readonly Dictionary<string, string[]> itemValues = new Dictionary<string, string[]>
        {
            { "type_of_word", new[] { "اسم", "فعل", "حرف" } },
            { "adad_of_word", new[] { "مفرد", "مثنی", "جمع" } },
            { "gender_of_word", new[] { "مذکر", "مونث" } },
            { "maloom_majhool_verb", new[] { "معلوم", "مجهول" } },
            { "mot_mokh_gh_verb", new[] { "متکلم", "مخاطب", "غائب" } },
            { "type_of_noun", new[] { "مصدر", "اسم فاعل", "اسم مفعول", "صفت مشبهه", "اسم تفضیل", "اسم زمان و مکان" } },
            { "baab_of_word", new[] { "ثلاثی مجرد", "افعال", "تفعیل", "مفاعله", "تفعل", "تفاعل", "انفعال", "افتعال", "استفعال" } },
            { "mabnaa", new[] { "مبنی", "معرب" } },
            { "nakare_moarrefeh", new[] { "نکره", "معرفه" } },
            { "moshtagh_jamed", new[] { "مشتق", "جامد" } }
        };

        /// <summary>
        /// One generator is shared by every instance because separate Random objects created close
        /// together can get the same time-based seed; System.Random is not thread-safe, so each use
        /// is locked.
        /// </summary>
        private static readonly Random rnd = new Random();

        private string appPath;

        public SarfRoleManager(string appPath)
        {
            this.appPath = appPath;
        }

        /// <summary>
        /// Returns a random choice for a sarf role question: a random value for each of the items, joined with '-' as the true choice is.
        /// </summary>
        /// <param name="items">The role items of the question, separated by '-'.</param>
        /// <param name="existingChoices">The choices the question already has.</param>
        /// <returns>The new choice, or "" when it equals an existing choice (the caller asks again).</returns>
        public string GetRandomChoicesForSarfRolesQuestions(string items, List<string> existingChoices)
        {
            List<string> values = new List<string>();
            // RemoveEmptyEntries skips the empty first entry that a key list starting with '-'
            // produces.
            foreach (string item in items.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each item must be a key of itemValues; any other name makes the indexer throw
                // KeyNotFoundException.
                string[] choices = itemValues[item];
                lock (rnd)
                {
                    values.Add(choices[rnd.Next(choices.Length)]);
                }
            }
            string choice = string.Join("-", values);
            // For example, "gender_of_word-mabnaa" can give "مونث-مبنی". The empty result makes
            // the caller retry.
            return existingChoices.Contains(choice) ? "" : choice;
        }
    }
}
