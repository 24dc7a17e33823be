/*
 * Serializable answer option that pairs the choice text with an optional list of variations.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quran.Data {
    [Serializable]
    public class Choice {

       #region Fields
        private string choice;
        private List<string> vars;
       #endregion

        #region Constructors

        public Choice() {
        }

        /// <summary>
        /// Leaves Variations null; only the three-argument form or the Variations setter assigns a
        /// list.
        /// </summary>
        public Choice(string choice) {
            this.choice = choice;
        }

        public Choice(string choice, List<string> vars) {
            this.choice = choice;
            this.vars = vars;
        }

        #endregion

        #region Properties
        public string ChoiceText {
            get { return choice; }
            set { choice = value; }
        }

        public List<string> Variations {
            get { return vars; }
            set { vars = value; }
        }
        #endregion

       
    }
}
