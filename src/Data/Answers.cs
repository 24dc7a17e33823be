/*
 * Defines the answer values a question can hold. The abstract Answer base exposes untyped
 * AnswerValue and AnswerText, and SingleChoiceAnswer stores a bool plus optional text. Equality is
 * value-based: the base Equals(Answer) and operator == first require both operands to have the
 * same runtime type. They then compare only the stored value, as FourChoiceAnswers for
 * FourChoiceAnswer and as bool for SingleChoiceAnswer. The XmlInclude attributes let XmlSerializer
 * read and write either subclass where a member is typed as Answer.
 */
using System;
using System.Xml.Serialization;

namespace Quran.Data
{
    // Base class from which answer types extend
    [Serializable, XmlInclude(typeof(FourChoiceAnswer)), XmlInclude(typeof(SingleChoiceAnswer))]
    public abstract class Answer : IEquatable<Answer>
    {
        #region Public Properties

        /// <summary>
        /// Typed as object so each subclass can hold its own kind of value; subclasses override
        /// these and cast on set, so a value of the wrong type throws instead of being stored.
        /// </summary>
        public virtual object AnswerValue { get; set; }
        public virtual object AnswerText { get; set; }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(Answer))
                return this.Equals((Answer)obj);
            return false;
        }

        /// <summary>
        /// Compares by stored value, not by reference: null or a different runtime type gives
        /// false, and the runtime type decides how AnswerValue is unboxed. Two SingleChoiceAnswer
        /// objects holding true are equal even if their texts differ, and types other than the two
        /// known subclasses give false.
        /// </summary>
        public bool Equals(Answer other)
        {
            if (other == null)
                return false;

            if (other.GetType() != this.GetType())
                return false;

            if(other.GetType() == typeof(FourChoiceAnswer))
            {
                return (FourChoiceAnswers)AnswerValue == (FourChoiceAnswers)((FourChoiceAnswer)other).AnswerValue;
            }
            else if(other.GetType() == typeof(SingleChoiceAnswer))
            {
                return (bool)AnswerValue == (bool)((SingleChoiceAnswer)other).AnswerValue;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Operators

        /// <summary>
        /// Nulls are settled first, so the later GetType calls cannot meet null. The casts then
        /// make overload resolution use the subclass types; comparing the operands as Answer here
        /// would recurse into this same operator.
        /// </summary>
        public static bool operator ==(Answer a, Answer b)
        {
            if ((object)a == null && (object)b == null)
                return true;
            if ((object)a == null)
                return false;
            if ((object)b == null)
                return false;

            if (a.GetType() != b.GetType())
                return false;

            if (a.GetType() == typeof(FourChoiceAnswer))
            {
                return (FourChoiceAnswer)a == (FourChoiceAnswer)b;
            }
            else if (a.GetType() == typeof(SingleChoiceAnswer))
            {
                return (SingleChoiceAnswer)a == (SingleChoiceAnswer)b;
            }

            return false;
        }

        public static bool operator !=(Answer a, Answer b)
        {
            return !(a == b);
        }

        #endregion
    }

    /// <summary>
    /// A yes/no answer with optional display text; the text takes no part in equality or hashing.
    /// </summary>
    [Serializable]
    public class SingleChoiceAnswer : Answer, IEquatable<SingleChoiceAnswer>
    {
        #region Fields

        bool answer;
        string answerText;

        #endregion

        public SingleChoiceAnswer() { }

        public SingleChoiceAnswer(bool answer)
        {
            this.answer = answer;
        }

        public SingleChoiceAnswer(bool answer, string answerText)
        {
            this.answer = answer;
            this.answerText = answerText;
        }

        #region Public Properties

        /// <summary>
        /// The setter unboxes to bool, so assigning null or a non-bool value throws rather than
        /// changing the stored answer.
        /// </summary>
        public override object AnswerValue
        {
            get
            {
                return this.answer;
            }
            set
            { 
                this.answer = (bool)value;
            }
        }

        public override object AnswerText
        {
            get
            {
                return this.answerText;
            }
            set
            {
                this.answerText = (string)value;
            }
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj.GetType() != typeof(SingleChoiceAnswer))
                return false;

            return ((SingleChoiceAnswer)obj).answer == this.answer;
        }

        public bool Equals(SingleChoiceAnswer other)
        {
            if (other == null)
                return false;

            return other.answer == this.answer;
        }

        /// <summary>
        /// The hash comes from the bool alone, matching Equals, so equal answers share a hash; only
        /// two distinct hash values occur.
        /// </summary>
        public override int GetHashCode()
        {
            return this.answer.GetHashCode();
        }

        #endregion

        #region Operators

        /// <summary>
        /// Two nulls are equal, a null and a non-null are not, and otherwise only the bool values
        /// are compared.
        /// </summary>
        public static bool operator ==(SingleChoiceAnswer a, SingleChoiceAnswer b)
        {
            if ((object)a == null && (object)b == null)
                return true;
            if ((object)a == null)
                return false;
            if ((object)b == null)
                return false;

            return a.answer == b.answer;
        }

        public static bool operator !=(SingleChoiceAnswer a, SingleChoiceAnswer b)
        {
            return !(a == b);
        }

        #endregion
    }
}
