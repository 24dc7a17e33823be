/*
 * Serializable Answer whose value is a single int, with value equality: two instances are equal
 * exactly when their stored ints match. GetHashCode uses the same int, so equal answers hash
 * alike.
 */
#region Using Directives

using System;

#endregion

namespace Quran.Data
{
    [Serializable]
    public class FourChoiceAnswer : Answer, IEquatable<FourChoiceAnswer>
    {
        #region Fields
        private Int32 answer;
        #endregion

        #region Constructors
        public FourChoiceAnswer() { }
        public FourChoiceAnswer(Int32 answer) {
            this.answer = answer;
        }
        #endregion

        #region Properties
        public override object AnswerValue
        {
            get {
                return answer;
            }
            set {
                // The setter unboxes, so assigning anything but a boxed Int32 throws
                // InvalidCastException, and assigning null throws NullReferenceException.
                answer = (int)value;
            }
        }
        #endregion

        public override bool Equals(object obj) {
            if (obj == null) { return false; }
            // Requires the exact runtime type, so an instance of a subclass never equals a
            // FourChoiceAnswer here.
            if (obj.GetType() != typeof(FourChoiceAnswer)) { return false; }

            return ((FourChoiceAnswer)obj).answer == answer;
        }

        #region IEquatable<FourChoiceAnswer> Members

        public bool Equals(FourChoiceAnswer other) { 
            if (other == null){ return false; }

            return other.answer == answer;
        }
        #endregion

        public override int GetHashCode() {
            return answer.GetHashCode();
        }

        public static bool operator == (FourChoiceAnswer a, FourChoiceAnswer b) {
            // Casting to object compares references without re-entering this operator, which
            // avoids infinite recursion. Two nulls are equal; one null is not.
            if (((object)a == null) && ((object)b == null)) { return true; }

            if (((object)a == null) || ((object)b == null)) { return false; }

            return a.answer == b.answer;
        }

        public static bool operator !=(FourChoiceAnswer a, FourChoiceAnswer b) {
            return !(a == b);
        }


    }
}
