using System;
using System.Data.SqlClient;
using Quran.Data.Dal.SqlServer;
using System.Text.RegularExpressions;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Summary description for UserManager.
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Status codes returned by Create. Codes 2 to 6 name the first validation rule that
        /// failed, 7 means the object passed validation, and 8 to 10 map database constraint
        /// violations.
        /// </summary>
        private const int INSERT_LOGIN_FORMAT_INCORRECT = 2;
        private const int INSERT_PWD_FORMAT_INCORRECT = 3;
        private const int INSERT_SECRET_QUEST_FORMAT_INCORRECT = 4;
        private const int INSERT_SECRET_ANS_FORMAT_INCORRECT = 5;
        private const int INSERT_EMAIL_FORMAT_INCORRECT = 6;
        private const int INSERT_OK = 7;
        private const int INSERT_DUPLICATE_UGUID = 8;
        private const int INSERT_DUPLICATE_FIELD = 9;
        private const int INSERT_FAILED_FOREIGN_ROLEID = 10;

        private UserDal Dal;

        public UserManager()
        {
            this.Dal = new UserDal();
        }

        /// <summary>
        /// Returns UserId for the supplied Username.
        /// Returns Guid.Empty when there is no user with the supplied Username.
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public Guid GetUserId(string username)
        {
            Guid id = Dal.GetUserId(username);
            if(id == Guid.Empty)
            {
                return Guid.Empty;
            }
            else
            {
                return id;
            }

        }

        /// <summary>
        /// Returns true if a user with the supplied username exists, false if not.
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public bool UsernameExists(string username)
        {
            // Guid.Empty is the "not found" value of Dal.GetUserId, so a user whose id equals
            // Guid.Empty would be reported as missing.
            Guid id = Dal.GetUserId(username);
            return id != Guid.Empty;
        }

        /// <summary>
        /// Get a User object for the user with the UserId provided.
        /// Returns null if there is no user with the UserId provided.
        /// </summary>
        /// <param name="UserId">Id of the user to retrieve.></param>
        /// <param name="getDeleted">Specifies whether deleted users should be returned or not. If they are not returned, a null reference will returned if requested user is  deleted.</param>
        public User Get(Guid UserId, bool getDeleted)
        {
            User user = Dal.Get(UserId);
            // Soft-deleted users are treated as absent unless getDeleted is true.
            if (user == null || (!getDeleted && user.IsDeleted))
            {
                return null;
            }
            else
            {
                return user;
            }
        }

        /// <summary>
        /// Create a new user and insert into the database.
        /// </summary>
        /// <param name="user"></param>
        /// <returns>The new record ID</returns>
        public int Create(User user)
        {
            // Only Create checks the password; Update passes false and leaves it unchecked.
            int result = ValidateUserObject(user, true);
            if (result == INSERT_OK)
            {
                try
                {
                    return Dal.Create(user);
                }
                catch (SqlException ex)
                {
                    // SQL errors are classified by the constraint name found in the message text,
                    // so renaming PK_users_1, UK_users_1 or FK_users_roles in the schema changes
                    // which code comes back. Any other SqlException propagates.
                    if (ex.Message.IndexOf("PK_users_1") > -1)
                    {
                        return INSERT_DUPLICATE_UGUID;
                    }
                    else if (ex.Message.IndexOf("UK_users_1") > -1)
                    {
                        return INSERT_DUPLICATE_FIELD;
                    }
                    else if (ex.Message.IndexOf("FK_users_roles") > -1)
                    {
                        return INSERT_FAILED_FOREIGN_ROLEID;    
                    }
                    else
                        throw ex;
                }
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Update the corresponding record in the database.
        /// </summary>
        /// <param name="user"></param>
        public void Update(User user)
        {
            // Same rules as Create minus the password, so validation failure here is an exception
            // rather than a status code.
            if (ValidateUserObject(user, false) != INSERT_OK)
            {
                throw new InvalidArgumentException("User.Username, User.SecretQuestion, User.SecretAnswer or User.Email is not in a valid format.", "User");
            }

            int rows;
            try
            {
                rows = Dal.Update(user);
            }
            catch (SqlException ex)
            {
                if (ex.Message.IndexOf("UK_users_1") > -1)
                {
                    throw new InvalidArgumentException("Duplicate User.Username is not acceptable.", "User.Username");
                }
                else if (ex.Message.IndexOf("FK_users_roles") > -1)
                {
                    throw new InvalidArgumentException("User.RoleId is not ID of a valid role.", "User.RoleId");
                }
                else
                {
                    throw ex;
                }
            }
            // Zero affected rows means no record has this UserId.
            if(rows == 0)
            {
                throw new InvalidArgumentException("User.UserId must be ID of a registered user.", "User.UserId");
            }

        }


        /// <summary>
        /// Mark's the specified user as deleted.
        /// </summary>
        /// <param name="UserId">Specified user id.</param>
        public void Delete(Guid UserId)
        {
            // A user already marked deleted is not found here, so deleting twice throws. Deletion
            // is a soft delete and goes through Update, so the user must still pass validation.
            User user = this.Get(UserId, false);
            if (user == null)
            {
                throw new InvalidArgumentException("User.UserId must be ID of a registered user.", "User.UserId");
            }
            user.IsDeleted = true;
            this.Update(user);
        }

        /// <summary>
        /// Validates credentials.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public UserCredentialsStatus ValidateCredentials(Guid userId, string password)
        {
            // Deleted users fail with IncorrectUsername, the same as unknown ones.
            User user = this.Get(userId, false);
            if (user == null)
            {
                return UserCredentialsStatus.IncorrectUsername;
            }
            else
            {
                // get encrypted password for the supplied password

                byte[] encPwd = User.GetEncryptedPassword(password);
                // The check compares encrypted forms only, so it holds only while
                // GetEncryptedPassword yields the same bytes for the same input.
                if (ByteArraysEqual(user.EncryptedPassword, encPwd))
                {
                    return UserCredentialsStatus.Valid;
                }
                else
                {
                    return UserCredentialsStatus.IncorrectPassword;
                }

            }
        }

        public UserCredentialsStatus ValidateCredentials(string username, string password)
        {
            // An unknown username yields Guid.Empty, which is passed on unchanged to the Guid
            // overload.
            System.Guid userId = this.Dal.GetUserId(username);
            return this.ValidateCredentials(userId, password);
            
        }

        // calls Delete(Guid)
        public void Delete(User user)
        {
            this.Delete(user.UserId);
        }

        private int ValidateUserObject(User user, bool validatePwd)
        {
            // Rules in check order, so the first failure decides the code. Username is 3 to 20
            // word characters or dots. Password is 4 to 50 characters of any kind, including
            // whitespace. Question and answer are 1 to 500 characters. For example, "ab" returns 2
            // even if the email is also invalid.
            if (user.Username == null || Regex.IsMatch(user.Username, "^[\\w.]{3,20}$") == false)
            {
                return INSERT_LOGIN_FORMAT_INCORRECT;
            }
            else if (validatePwd && (user.Password == null || Regex.IsMatch(user.Password, "^[\\s\\S]{4,50}$") == false))
            {
                return INSERT_PWD_FORMAT_INCORRECT;
            }
            else if (user.SecretQuestion == null || Regex.IsMatch(user.SecretQuestion, "^[\\s\\S]{1,500}$") == false)
            {
                return INSERT_SECRET_QUEST_FORMAT_INCORRECT;
            }
            else if (user.SecretAnswer == null || Regex.IsMatch(user.SecretAnswer, "^[\\s\\S]{1,500}$") == false)
            {
                return INSERT_SECRET_ANS_FORMAT_INCORRECT;
            }
            else if (user.Email == null || Regex.IsMatch(user.Email, "^\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$") == false)
            {
                return INSERT_EMAIL_FORMAT_INCORRECT;
            }
            else
                return INSERT_OK;
        }

        private bool ByteArraysEqual(byte[] a1, byte[] a2)
        {
            // Arrays of different lengths are unequal. A null array throws NullReferenceException.
            if (a1.Length == a2.Length)
            {
                for (int i = 0; i < a1.Length; i++)
                {
                    if (a1[i] != a2[i])
                        return false;
                }
                return true;
            }
            else
                return false;
        }
    }
}
