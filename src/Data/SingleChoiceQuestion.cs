/*
 * Question holding exactly one choice, exposed through Choice at index 0; only the two-argument
 * constructor throws when the list has any other count.
 */
#region Using Directives

using System;


#endregion

namespace Quran.Data {
    [Serializable]
	public class SingleChoiceQuestion : Question {
		#region Constructors
		public SingleChoiceQuestion() {
		}

        public SingleChoiceQuestion(string question, ChoiceList choices)
            : base(question,choices) {
			if (choices.Count != 1) {
				throw new Exception("Only 1 choice is allowed.");
			}
		}
		#endregion
		#region Properties

		public Choice Choice {
			get { return Choices[0]; }
            set { this.Choices[0] = value; }
		}

		#endregion
	}
}
