/*
 * List of Choice objects addressed by 1-based choice numbers.
 */
using System;
using System.Collections.Generic;

namespace Quran.Data {
    /// <summary>
    /// Represents a list of <see cref="Choice"/> Object.
    /// </summary>
    [Serializable]
    public class ChoiceList : List<Choice> {
        #region Constructors

        public ChoiceList() {
        }

        public ChoiceList(int capacity)
            : base(capacity) { }
        #endregion

        /// <summary>
        /// GetChoice(1) reads index 0; choice number 0 or a number above Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Choice GetChoice(int choiceNo) {
            return this[choiceNo-1];
        }

        /// <summary>
        /// Inserts at choiceNo - 1, shifting that choice and later ones up by one place.
        /// </summary>
        public void AddChoice(int choiceNo , Choice choice) {
            Insert(choiceNo - 1, choice);
        }

        public void RemoveChoice(int choiceNo) {
            RemoveAt(choiceNo-1);
        }
    }


}
