using System;
using Quran.Data;
using Quran.Data.Bll;
using Quran.Security.Cryptography;

namespace Quran.Api
{
    /// <summary>
    /// Represents functionalities related to user management.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Creates a new user in the Quran database.
        /// </summary>
        /// <param name="username">Username of the new user.</param>
        /// <param name="password">password acquired from the user and encrypted</param>
        /// <param name="secretQ">secret question acquired from the user</param>
        /// <param name="secretA">secret answer acquired from the user and encrypted</param>
        /// <param name="email">email acquired from the user </param>
        /// <returns>an int which tells if the database transaction succeeded 
        /// with the result or it faild representing the reason</returns>
        public static int Create(string username,string password,
            string secretQ, string secretA, string email)
        {
            // The id is generated here rather than by the database, and the creation time is local
            // server time from DateTime.Now.
            Quran.Data.User user = new Quran.Data.User(Guid.NewGuid(), username,
                                                                password, secretQ,
                                                                secretA, email,
                                                                DateTime.Now);

            int retval;
            try
            {
                // Codes returned by UserManager.Create pass through unchanged.
                retval = new UserManager().Create(user);
            }
            catch (InvalidArgumentException)
            {
                // An InvalidArgumentException becomes code 3 instead of being thrown. Any other
                // exception still reaches the caller.
                retval = 3;
            }
            return retval;
        }

        /// <summary>
        /// Gets a user with specific username.
        /// </summary>
        /// <param name="username">Username of the user.</param>
        /// <returns>a Quran.data.User object containing all the user's data.</returns>
        public static Quran.Data.User Get(string username)
        {
            UserManager manager = new UserManager();
            // The username is first resolved to an id, and the user is then loaded by that id.
            Guid userId = manager.GetUserId(username);
            return manager.Get(userId, false);
        }

        /// <summary>
        /// Validates the secretQ and secretA to know if the user want to update his password.
        /// </summary>
        /// <param name="username">Username of the user.</param>
        /// <returns>an int which tells if the validation succeeded or failed.</returns>
        public static int ValidateRecoverPassword(string username, string secretQ, string secretA)
        {
            // Codes: 0 when no user has this name, 2 when the question differs, 3 when the answer
            // differs, and 1 when both match. The question is checked first, so if both are wrong
            // the result is 2. Both comparisons are ordinal and case-sensitive.
            Quran.Data.User user = User.Get(username);
            if (user == null)
            {
                return 0;
            }
            else if (user != null)
            {
                if (user.SecretQuestion != secretQ)
                    return 2;
                else if (user.SecretAnswer != secretA)
                    return 3;
                else if (user.SecretQuestion == secretQ && user.SecretAnswer == secretA)
                    return 1;
                else

                    return 4;
            }
            return 5;

        }
        /// <summary>
        /// Updates the password of a specific registered user.
        /// </summary>
        /// <param name="username">the username of the user.</param>
        /// <param name="newPwd">the password to be saved instead of his current password.</param>
        /// <returns>an int which tells if the password update succeeded 
        /// with the result or it faild representing the reason</returns>
        public static int UpdatePassword(string username, string newPwd)
        {
            UserManager manager = new UserManager();
            Guid userId = manager.GetUserId(username);
            // A null result is reported as code 0, with no update attempted.
            Quran.Data.User user = manager.Get(userId, false);
            if (user == null)
            {
                return 0;
            }
            user.Password = newPwd;
            try
            {
                manager.Update(user);
                return 1;
            }
            catch (InvalidArgumentException ex)
            {
                // Code 2 is returned only when the message contains "Password" after its first
                // character. Every other InvalidArgumentException is rethrown.
                if (ex.Message.IndexOf("Password") > 0)
                {
                    return 2;
                }
                throw ex;
            }
        }



        /// <summary>
        /// Changes the password of a specific registered user.
        /// </summary>
        /// <param name="currentPwd">the current password of the user.</param>
        /// <param name="newPwd">the password to be saved instead of his current password.</param>
        /// <returns>an int which tells if the password change succeeded 
        /// with the result or it faild representing the reason</returns>
        public static int ChangePassword(string currentPwd, string newPwd)
        {
            UserManager manager = new UserManager();
            // This acts on the id held in UserSettings.Default, not on a caller-supplied user. The
            // current password must validate before anything is written.
            Guid userId = UserSettings.Default.UserId;
            UserCredentialsStatus CredentialsStatus = manager.ValidateCredentials(userId, currentPwd);
            // Any status other than Valid returns 0 and leaves the record untouched.
            if (CredentialsStatus == UserCredentialsStatus.Valid)
            {
                Quran.Data.User user = manager.Get(userId, false);
                user.Password = newPwd;
                try
                {
                    manager.Update(user);
                    return 1;
                }
                catch (InvalidArgumentException ex)
                {

                    // This uses the same mapping as UpdatePassword: a message naming Password
                    // gives 2, and anything else is rethrown.
                    if (ex.Message.IndexOf("Password") > 0)
                    {
                        return 2;
                    }
                    throw ex;
                }
            }
            else return 0;
        }
    }
}
