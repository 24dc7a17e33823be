/*
 * Checks credentials through UserManager and keeps the logged-in user's id in the saved
 * UserSettings. Logout clears that id and GetUserId reads it back, so the three methods share only
 * UserSettings.Default.UserId.
 */
using System;
using Quran.Data.Bll;
namespace Quran.Api
{
    public static class Authenticator
    {
        /// <summary>
        /// Returns 1 when the credentials are valid, 2 for a wrong password, 3 for an unknown
        /// username and 0 for any other status.
        /// </summary>
        public static int Authenticate(string username, string password)
        {
            UserManager userMan = new UserManager();
            UserCredentialsStatus validState = userMan.ValidateCredentials(username, password);

            if (validState == UserCredentialsStatus.IncorrectPassword)
                return 2;
            else if (validState == UserCredentialsStatus.IncorrectUsername)
                return 3;
            else if (validState == UserCredentialsStatus.Valid)
            {
                // The id is looked up and saved only after a Valid result, so a failed attempt
                // leaves the previously saved id in place.
                Guid userId = userMan.GetUserId(username);
                Quran.Data.User user = userMan.Get(userId, false);
                UserSettings.Default.UserId = user.UserId;
                UserSettings.Default.Save();
                return 1;
            }
            else
                return 0;
        }

        public static int Logout()
        {
            try
            {
                // Guid.Empty marks that no user is set; any exception while saving is caught and
                // reported as 0 instead of being thrown.
                UserSettings.Default.UserId = Guid.Empty;
                UserSettings.Default.Save();
                return 1;
            }
            catch 
            {
                return 0;
            }
        }

        public static Guid GetUserId()
        {
            return UserSettings.Default.UserId;
        }
    }
}
