/*
 * Holds one user's learning settings: a level, a step length and a status value, each readable and
 * writable through a matching property.
 */
using System;

namespace Quran.Data
{
    public class LearningProfile
    {
        private Guid userId;
        /// <summary>
        /// Level and step length are nullable, so a profile can exist without them, and the
        /// constructor stores any nulls it receives.
        /// </summary>
        private int? level;
        private int? stepLenght;
        private LearningProfileStatus status;

        /// <summary>
        /// Leaves every field at its default value until the properties are set.
        /// </summary>
        public LearningProfile()
        {
        }

        public LearningProfile(Guid UserId, int? level, int? stepLenght, LearningProfileStatus status)
        {
            userId = UserId;
            this.level = level;
            this.stepLenght = stepLenght;
            this.status = status;
        }

        public Guid UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        public int? Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        public int? StepLenght
        {
            get { return this.stepLenght; }
            set { this.stepLenght = value; }
        }

        public LearningProfileStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
    }
}
