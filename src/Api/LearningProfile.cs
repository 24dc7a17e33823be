using System;
using Quran.Security;
using Quran.Data.Bll;

namespace Quran.Api
{
    public class LearningProfile : UserSpecificClassBase
    {
        private LearningProfileManager lpm;
        Guid UserId;

        public LearningProfile()
        {
            UserId = UserSettings.Default.UserId;
            lpm = new LearningProfileManager();
        }
        
        /// <summary>
        /// Reads the id from settings at call time, not the UserId captured by the constructor, so
        /// a later login or logout is picked up.
        /// </summary>
        public Quran.Data.LearningProfile GetLearningProfile() {
            
            return lpm.Get(UserSettings.Default.UserId);
        }

        /// <summary>
        /// Returns the status based on the level the user has reached so far.
        /// </summary>
        /// <returns>Returns status for a user based on the level the user has reached so far.</returns>
        public string GetStatus()
        {
            return GetLearningProfile().Status.ToString();
        }

        /// <summary>
        /// Uses a fresh manager, not the lpm field.
        /// </summary>
        public int GetUserFinalLevel()
        {
            LearningProfileManager lpm = new LearningProfileManager();
            return lpm.GetUserLastLevel(UserSettings.Default.UserId);
        }
    }
}
