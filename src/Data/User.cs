/*
 * Holds an account record and derives its stored password form, which is the MD5 hash of the UTF-8
 * bytes of the plain password. Constructors that take a string password hash it themselves, while
 * those taking bytes store the given hash and leave the plain password null. Setting Password
 * recomputes EncryptedPassword, so the two stay matched unless EncryptedPassword is assigned
 * directly. XmlIgnore keeps the password, hash, secret question and answer, approval code and
 * status flags out of XmlSerializer output, and the parameterless constructor is what
 * XmlSerializer needs to create instances.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;
namespace Quran.Data
{
    public class User
    {
#region Fields and Property declaration
        private string username;
        /// <summary>
        /// Plain-text password; null when the object was built from a stored hash.
        /// </summary>
        private string password;
        private string secretQ;
        private string secretA;
        private string email;
        private string approvalCode;
        private string comments;

        /// <summary>
        /// Hash produced by GetEncryptedPassword, 16 bytes when computed in this class.
        /// </summary>
        private byte[] encPassword;

        private bool isBanned;
        private bool isApproved;
        private bool isDeleted;

        private DateTime dateCreated;
        /// <summary>
        /// Nullable, unlike the other two dates, so it can hold no value at all.
        /// </summary>
        private DateTime? lastLoginDate;
        private DateTime lastPwdChangedDate;

        private Guid uid;
        private int roleId;
#endregion

#region Constructors
        /// <summary>
        /// Leaves every field at its default: null strings and hash, false flags, Guid.Empty,
        /// DateTime.MinValue and role 0.
        /// </summary>
        public User()
        {
        }
        public User(Guid uid, string username, byte[] encPassword, string secretQ, string secretA, string email, string comments,
            string approvalCode, bool isBanned, bool isApproved, bool isDeleted, DateTime dateCreated,
            DateTime? lastLoginDate, DateTime lastPwdChangedDate, int RoleId)
        {
            // Passing null as the password means Password reads null while EncryptedPassword holds
            // the supplied bytes.
            Initialize(uid, username, null, encPassword, secretQ, secretA, email, comments, approvalCode,
                    isBanned, isApproved, isDeleted, dateCreated, lastLoginDate, lastPwdChangedDate, RoleId);
        }
        public User(Guid uid, string username, byte[] encPassword, string secretQ, string secretA, string email, DateTime dateCreated)
        {
            Initialize(uid, username, null, encPassword, secretQ, secretA, email, dateCreated);
        }
        public User(Guid uid, string username, string password, string secretQ, string secretA, string email, string comments,
            string approvalCode, bool isBanned, bool isApproved, bool isDeleted, DateTime dateCreated,
            DateTime? lastLoginDate, DateTime lastPwdChangedDate, int RoleId)
        {
            // Hashing happens before Initialize so both the plain text and its hash are stored; a
            // null password makes encoding.GetBytes throw ArgumentNullException.
            byte[] encPassword = GetEncryptedPassword(password);
            Initialize(uid, username, password, encPassword, secretQ, secretA, email, comments, approvalCode,
                    isBanned, isApproved, isDeleted, dateCreated, lastLoginDate, lastPwdChangedDate, RoleId);
        }
        public User(Guid uid, string username, string password, string secretQ, string secretA, string email, DateTime dateCreated)
        {
            byte[] encPassword = GetEncryptedPassword(password);
            Initialize(uid, username, password, encPassword, secretQ, secretA, email, dateCreated);
        }
        private void Initialize(Guid uid, string username, string password, byte[] encPassword, string secretQ, string secretA, string email, string comments,
            string approvalCode, bool isBanned, bool isApproved, bool isDeleted, DateTime dateCreated,
            DateTime? lastLoginDate, DateTime lastPwdChangedDate, int RoleId)
        {
            this.uid = uid;
            this.username = username;
            this.password = password;
            this.encPassword = encPassword;
            this.secretQ = secretQ;
            this.secretA = secretA;
            this.email = email;
            this.comments = comments;
            this.approvalCode = approvalCode;
            this.isBanned = isBanned;
            this.isApproved = isApproved;
            this.isDeleted = isDeleted;
            this.dateCreated = dateCreated;
            this.lastLoginDate = lastLoginDate;
            this.lastPwdChangedDate = lastPwdChangedDate;
            this.roleId = RoleId;
        }
        /// <summary>
        /// Sets only the eight fields its parameters cover; comments, approval code, flags, the
        /// last-login and password-change dates and role keep their defaults.
        /// </summary>
        private void Initialize(Guid uid, string username, string password, byte[] encPassword, string secretQ, string secretA, string email, DateTime dateCreated)
        {
            this.uid = uid;
            this.username = username;
            this.password = password;
            this.encPassword = encPassword;
            this.secretQ = secretQ;
            this.secretA = secretA;
            this.email = email;
            this.dateCreated = dateCreated;
        }
#endregion

#region Property Accessors
        public Guid UserId
        {
            get { return uid; }
            set { uid = value; }
        }
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        [XmlIgnore()]
        public string Password
        {
            get { return password; }
            // Assigning the plain text also replaces EncryptedPassword with its hash; for example,
            // setting abc stores the 16-byte MD5 of its three UTF-8 bytes.
            set
            {
                password = value;
                EncryptedPassword = GetEncryptedPassword(value);
            }
        }
        [XmlIgnore()]
        public byte[] EncryptedPassword
        {
            get { return encPassword; }
            set { encPassword = value; }
        }
        [XmlIgnore()]
        public string SecretQuestion
        {
            get { return secretQ; }
            set { secretQ = value; }
        }
        [XmlIgnore()]
        public string SecretAnswer
        {
            get { return secretA; }
            set { secretA = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }
        [XmlIgnore()]
        public string ApprovalCode
        {
            get { return approvalCode; }
            set { approvalCode = value; }
        }
        [XmlIgnore()]
        public bool IsBanned
        {
            get { return isBanned; }
            set { isBanned = value; }
        }
        [XmlIgnore()]
        public bool IsApproved
        {
            get { return isApproved; }
            set { isApproved = value; }
        }
        [XmlIgnore()]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
        public DateTime DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value; }
        }
        public DateTime? LastLoginDate
        {
            get { return lastLoginDate; }
            set { lastLoginDate = value; }
        }
        public DateTime LastPasswordChangedDate
        {
            get { return lastPwdChangedDate; }
            set { lastPwdChangedDate = value; }
        }
        public int RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }
#endregion

        /// <summary>
        /// The same input always gives the same 16 bytes, so a stored hash can be compared with the
        /// hash of an entered password; a null password throws ArgumentNullException from GetBytes.
        /// </summary>
        public static byte[] GetEncryptedPassword(string password)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            MD5CryptoServiceProvider cryptoProvider = new MD5CryptoServiceProvider();
            return cryptoProvider.ComputeHash(encoding.GetBytes(password));
        }
    }
}
