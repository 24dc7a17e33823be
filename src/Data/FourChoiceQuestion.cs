/*
 * Question restricted to exactly four choices, exposed as Choice1 to Choice4 over indexes 0 to 3
 * of Choices.
 */
#region Using Directives

using System;


#endregion

namespace Quran.Data {
    [Serializable]
	public class FourChoiceQuestion : Question {
		#region Constructors
		public FourChoiceQuestion() {
		}

        public FourChoiceQuestion(string question, ChoiceList choices)
            : base(question,choices) {
			// The count is checked after the base constructor has run, so a list of 3 or 5 choices
			// throws; the parameterless constructor does no check.
			if (choices.Count != 4) {
				throw new Exception("Only four choices are allowed.");
			}
		}
		#endregion
		#region Properties

        public Choice Choice1 {
			get { return Choices[0]; }
            set { this.Choices[0] = value; }
		}

        public Choice Choice2 {
			get { return Choices[1]; }
            set { this.Choices[1] = value; }
		}

        public Choice Choice3 {
			get { return Choices[2]; }
            set { this.Choices[2] = value; }
		}

        public Choice Choice4 {
			get { return Choices[3]; }
            set { this.Choices[3] = value; }
		}
		#endregion
	}
}
