using System;
using System.Collections.Generic;
using System.Linq;

namespace Quran.Data
{
    /// <summary>
    /// Represents a list of answers (choices) corresponding to a set of questions.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(QuestionList))]
    public class AnswerList : List<Answer>
    {
        /// <summary>
        /// Stores an ID identifying the test these answers belong to.
        /// </summary>
        private Guid testId;

        /// <summary>
        /// Initializes a new instance of the AnswerList class.
        /// </summary>
        public AnswerList()
        {
            // Without an explicit id, every list gets a new random TestId. TestId takes no part in
            // equality.
            this.testId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the AnswerList class.
        /// </summary>
        public AnswerList(Guid testId)
        {
            this.testId = testId;
        }

        /// <summary>
        /// Initializes a new instance of the AnswerList class.
        /// </summary>
        /// <param name="capacity">The number of elements the AnswerList can initially store.</param>
        public AnswerList(int capacity)
            : base(capacity)
        {
            this.testId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the AnswerList class.
        /// </summary>
        /// <param name="capacity">The number of elements the AnswerList can initially store.</param>
        public AnswerList(int capacity, Guid testId)
            : base(capacity)
        {
            this.testId = testId;
        }

        /// <summary>
        /// Gets the specified answer.
        /// </summary>
        /// <param name="questionNo">Number of the question the answer is corresponding.</param>
        /// <returns>The corresponding answer to the specified question.</returns>
        public Answer GetAnswer(int questionNo)
        {
            // Question numbers are 1-based. Passing 0 or a number above Count throws
            // ArgumentOutOfRangeException.
            return this[questionNo - 1];
        }

        /// <summary>
        /// Adds the specified answer associating with the specified question.
        /// </summary>
        /// <param name="questionNo">Number of the question the answer is corresponding.</param>
        /// <param name="answer">Specified answer to add.</param>
        public void AddAnswer(int questionNo, Answer answer)
        {
            // Insert shifts the answers of questions from questionNo onward up by one, so their
            // numbers change. Valid questionNo runs from 1 to Count + 1.
            this.Insert(questionNo - 1, answer);
        }

        /// <summary>
        /// Removes the answer associating with specified question.
        /// </summary>
        /// <param name="questionNo">Number of the question to delete its corresponding answer.</param>
        public void RemoveAnswer(int questionNo)
        {
            // Later answers shift down by one, so the question numbers after questionNo decrease.
            this.RemoveAt(questionNo - 1);
        }

        /// <summary>
        /// Gets or sets an ID associated to the test.
        /// </summary>
        public Guid TestId
        {
            get
            {
                return this.testId;
            }
            set
            {
                this.testId = value;
            }
        }

        /// <summary>
        /// Calculates the number of correct answers.
        /// </summary>
        /// <param name="answers">Answers to validate their correctness.</param>
        /// <param name="corrAnswers">Corresponding correct answers (key-sheet).</param>
        /// <returns>The number of correct answers.</returns>
        public static int CorrectAnswers(AnswerList answers, AnswerList corrAnswers)
        {
            // Answers are compared by position, so both lists must be the same length and in
            // question order.
            if (answers.Count != corrAnswers.Count)
                throw new InvalidArgumentException("AnswerList counts must be equal.", "answers");

            int ct = 0;
            for (int i = 0; i < corrAnswers.Count; i++)
            {
                // Uses the Answer == operator, so two null answers at the same position count as
                // correct.
                if (answers[i] == corrAnswers[i])
                    ct++;
            }

            return ct;
        }

        public override bool Equals(object obj)
        {
            // The exact type check means an instance of a class derived from AnswerList never
            // compares equal here.
            if (obj != null && obj.GetType() == typeof(AnswerList))
            {
                return Equals((AnswerList)obj);
            }

            return false;
        }

        public bool Equals(AnswerList other)
        {
            if (other == null)
                return false;

            if (other.Count != this.Count)
                return false;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] != other[i])
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // For two answers with hashes h0 and h1, the result is (2 * 31 + h0) * 31 + h1.
            // Overflow wraps in the default unchecked context.
            int hash = this.Count;
            foreach (Answer answer in this)
                hash = hash * 31 + (answer == null ? 0 : answer.GetHashCode());
            return hash;
        }

        public static bool operator ==(AnswerList a, AnswerList b)
        {
            // ReferenceEquals keeps the null checks from calling this operator again.
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
                return true;

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;

            if (a.Count != b.Count)
                return false;

            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        public static bool operator !=(AnswerList a, AnswerList b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Calculates the number of incorrect answers
        /// </summary>
        /// <param name="answers">Answers to validate their correctness.</param>
        /// <param name="corrAnswers">Corresponding correct answers (key-sheet).</param>
        /// <returns>The number of incorrect answers.</returns>
        public static int IncorrectAnswers(AnswerList answers, AnswerList corrAnswers)
        {
            if (answers.Count != corrAnswers.Count)
                throw new InvalidArgumentException("AnswerList counts must be equal.", "answers");

            int ct = 0;
            for (int i = 0; i < corrAnswers.Count; i++)
            {
                // For lists of equal length, this count plus CorrectAnswers always equals Count.
                if (answers[i] != corrAnswers[i])
                    ct++;
            }

            return ct;

        }
    }
}
