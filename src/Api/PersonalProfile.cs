/*
 * Exposes the signed-in user's personal profile to a web service layer: most methods read the user
 * id from UserSettings.Default, hand loading and saving to PersonalProfileManager, and turn the
 * outcome into an integer status code or null. Data-layer failures arrive as
 * Data.InvalidArgumentException, and Create, Update and SetPhoto log them as warning events
 * through EventManager together with the request's remote address, so those calls need a current
 * HTTP request. Update, SetPhoto and SetScores load the existing profile first and return an error
 * code when that load throws. Photos go either to the manager as Base64 text or to a file under
 * appPath.
 */
using System;
using Quran.Data;
using Quran.Data.Bll;
using Quran.Security;
using System.Web;
using System.IO;

namespace Quran.Api
{
    public class PersonalProfile : UserSpecificClassBase
    {
        #region Private Variables
        private PersonalProfileManager pManager;
        private EventManager eManager;
        /// <summary>
        /// Captured once at construction from UserSettings.Default; the methods below read
        /// UserSettings.Default.UserId again on each call.
        /// </summary>
        private Guid userId;
        /// <summary>
        /// Root folder under which SaveUserPhotoInFileSytem writes UsersPhoto\&lt;user id&gt;.jpg.
        /// </summary>
        private string appPath;
        #endregion

        #region Constructors

        public PersonalProfile(string appPath)
        {
            this.pManager = new PersonalProfileManager();
            this.eManager = new EventManager();
            this.userId = UserSettings.Default.UserId;
            this.appPath = appPath;
        }
        #endregion

        /// <summary>
        /// Returns null when the manager rejects the current user id with InvalidArgumentException;
        /// any other exception propagates to the caller.
        /// </summary>
        public Data.PersonalProfile Get()
        {
            Data.PersonalProfile p;
            try
            {
                p = this.pManager.Get(UserSettings.Default.UserId);
            }
            catch (Data.InvalidArgumentException)
            {
                return null;
            }
            return p;
        }
        //-------------------------------------------------------------------------------------------------
        public int Create(string firstName,string lastName,string education,string homePhone,
                          string mobilePhone,string address,string occupation,int? country,string city,
                          Gender gender,string dob)
        {
            // Status codes are 0 when created, 2 when the error message contains the marker "1001:
            // ", and 1 for any other InvalidArgumentException; the eight trailing nulls fill the
            // remaining constructor arguments.
            Guid userId = UserSettings.Default.UserId;
            Data.PersonalProfile p=new Data.PersonalProfile(userId,firstName,lastName,education,homePhone,mobilePhone,
                                           address,occupation,country,city,gender,dob,null,null,null,null,null,null,null,
                                           null);
            try
            {
                this.pManager.Create(p);
                return 0;
            }
            catch (Data.InvalidArgumentException e)
            {
                // The full exception text is logged as a Warning event before the code is chosen;
                // without a current HttpContext this line throws, and that exception escapes the
                // catch.
                Event ev = new Event(userId, "PersonalProfile Web Service", EventLevel.Warning, EventPriority.Normal,
                HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"],
                                   e.ToString(), DateTime.Now);
                this.eManager.Add(ev);
                if (e.Message.IndexOf("1001: ") > -1)
                    return 2;
                else
                    return 1;
            }
        }
        //-------------------------------------------------------------------------------------------------
        public int Update(string firstName,string lastName,string education,string homePhone,
                          string mobilePhone,string address,string occupation,int? country,string city,
                          Gender gender,string dob)
        {
            // Returns 2 when the profile cannot be loaded, 1 when saving fails and 0 on success;
            // loading first means fields not assigned below keep their stored values.
            Quran.Data.PersonalProfile p;
            Guid userId = UserSettings.Default.UserId;
            try
            {
                p = this.pManager.Get(UserSettings.Default.UserId);
            }
            catch (Quran.Data.InvalidArgumentException)
            {
                return 2;
            }
            // All eleven fields are assigned unconditionally, so a null argument is written as
            // null rather than skipped.
            p.FirstName = firstName;
            p.LastName = lastName;
            p.Education = education;
            p.HomePhoneNo = homePhone;
            p.MobilePhoneNo = mobilePhone;
            p.Address = address;
            p.Occupation = occupation;
            p.Country = country;
            p.City = city;
            p.Gender = gender;
            p.PersianDateOfBirth = dob;
            try
            {
                this.pManager.Update(p);
                return 0;
            }
            catch (Data.InvalidArgumentException e)
            {
                Event ev = new Event(userId, "PersonalProfile Web Service", EventLevel.Warning, EventPriority.Normal,
                HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"],
                                   e.ToString(), DateTime.Now);
                this.eManager.Add(ev);
                return 1;
            }
        }
        public int SetPhoto(string photo)
        {
            // Codes are 2 when the profile cannot be loaded, 1 when UpdatePhoto rejects the data,
            // and 0 when saved; both failures are logged. The loaded profile only confirms that
            // one exists, and the bytes go to UpdatePhoto by user id.
            Data.PersonalProfile p;
            Guid userId = UserSettings.Default.UserId;
            try
            {
                p = this.pManager.Get(UserSettings.Default.UserId);
            }
            catch (Data.InvalidArgumentException e)
            {
                Event ev = new Event(UserSettings.Default.UserId, "PersonalProfile Web Service", EventLevel.Warning, EventPriority.Normal,
                             HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"],
                                                e.ToString(), DateTime.Now);
                this.eManager.Add(ev);
                return 2;
            }

            try
            {
                // photo must be Base64 text; invalid text makes Convert.FromBase64String throw
                // FormatException, which this catch does not handle.
                this.pManager.UpdatePhoto(userId, Convert.FromBase64String(photo));
                return 0;
            }
            catch (Data.InvalidArgumentException e)
            {
                Event ev = new Event(UserSettings.Default.UserId, "PersonalProfile Web Service", EventLevel.Warning, EventPriority.Normal,
                             HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"],
                                                e.ToString(), DateTime.Now);
                this.eManager.Add(ev);
                return 1;
            }
        }
        public int SetScores(int savingScore,int wordsScore,int classesScore,int readingScore,int grammarScore,
            int hugeWordsScore)
        {
            // Returns 1 when the profile cannot be loaded and 0 after saving; an exception from
            // pManager.Update is not caught here and reaches the caller.
            Quran.Data.PersonalProfile p;
            try
            {
                p = this.pManager.Get(UserSettings.Default.UserId);
            }
            catch (Quran.Data.InvalidArgumentException)
            {
                return 1;
            }
            p.SavingScore = savingScore;
            p.WordsScore = wordsScore;
            p.ClassesScore = classesScore;
            p.ReadingScore = readingScore;
            p.GrammarScore = grammarScore;
            p.HugeWordsScore = hugeWordsScore;

            this.pManager.Update(p);

            return 0;
        }
        public bool HasPersonalProfile()
        {
            return this.pManager.PersonalProfileExists(UserSettings.Default.UserId);
        }
        public int SaveUserPhotoInFileSytem(byte[] imageData)
        {
            // Returns 1 on success and 0 on any exception, including null or undecodable imageData
            // or an unwritable path; the file name comes from Authenticator.GetUserId(), not from
            // UserSettings.
            try
            {
                using (MemoryStream ms = new MemoryStream(imageData, 0, imageData.Length))
                {
                    // Decoding through System.Drawing rejects bytes that are not an image;
                    // Save(string) writes the image in its own format despite the .jpg name, and
                    // the stream and image are both disposed after saving.
                    using (System.Drawing.Image i = System.Drawing.Image.FromStream(ms))
                        i.Save(appPath + "\\UsersPhoto\\" + Authenticator.GetUserId() + ".jpg");
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// The theme methods act on the userId they are given rather than on the current user.
        /// </summary>
        public string GetTheme(Guid userId) 
        {
            return this.pManager.GetTheme(userId);
        }
        public void SetTheme(Guid userId,string theme)
        {          
            this.pManager.SetTheme(userId, theme);          
        }
    }
}
