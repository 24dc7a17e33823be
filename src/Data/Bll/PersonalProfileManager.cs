using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Quran;
using Quran.Data;
using Quran.Data.Dal.SqlServer;
using Quran.Api;

namespace Quran.Data.Bll
{
    /// <summary>
    /// Manages interactions between Personal Profile Layer and DAL.
    /// </summary>
    public class PersonalProfileManager
    {
        /// <summary>
        /// One DAL is created per manager and reused by every call on that manager.
        /// </summary>
        PersonalProfileDal Dal;
        public PersonalProfileManager()
        {
            Dal = new PersonalProfileDal();
        }

        /// <summary>
        /// Returns true if Personal Profile exists.
        /// </summary>
        /// <param name="UserId">User ID to check the personal profile for.</param>
        /// <returns>True if Personal Profile exists, otherwise false.</returns>
        public bool PersonalProfileExists(Guid UserId)
        {
            PersonalProfile profile = Dal.Get(UserId);
            // Existence is decided by loading the whole profile, so this costs the same as Get.
            return (profile == null) ? false : true ;
        }

        /// <summary>
        /// Gets the personal profile for a user.
        /// </summary>
        /// <param name="UserId">ID of the user to get the personal profile of.</param>
        /// <returns>A PersonalProfile object corresponding to the personal profile.</returns>
        public PersonalProfile Get(Guid UserId)
        {
            PersonalProfile profile = Dal.Get(UserId);
            // A missing profile throws here instead of returning null. Use PersonalProfileExists
            // to test without catching.
            if (profile == null)
                throw new InvalidArgumentException("1001: User does not exist or has no personal profile", "UserId");
            else
                return profile;
            
        }

        /// <summary>
        /// Creates a default personal profile for a user.
        /// </summary>
        /// <param name="profile">Personal Profile object.</param>
        public void Create(PersonalProfile profile)
        {
            // Validation runs before any database call, so a rejected profile never reaches the
            // DAL.
            ValidatePersonalProfile(profile);
            int retval;
            try
            {
                retval = Dal.Create(profile);
            }
            catch (SqlException ex)
            {
                // SQL errors are recognised by the constraint names in their messages. A primary
                // key hit means a duplicate profile, and a foreign key hit means an unknown user.
                // Renaming either constraint in the schema lets the raw SqlException through.
                if (ex.Message.IndexOf("PK_profile_personal_1") > -1)
                    throw new InvalidArgumentException("1001: There is already a user profile with this UserId", "PersonalProfile.UserId");
                else
                    if(ex.Message.IndexOf("FK_profile_personal_users") > -1)
                        throw new InvalidArgumentException("UserId must be ID of a registered user.", "PersonalProfile.UserId");
                    else
                        throw ex;                
            }

            // Zero affected rows is treated as failure even though no SQL error occurred.
            if (retval == 0)
                throw new Exception("Failed to create personal profile for an unknown reason.");

        }
        
         /// <summary>
         /// Update the personal profile of a user.
         /// </summary>
         /// <param name="profile">Personal Profile object.</param>
        public void Update(PersonalProfile profile)
        {
            ValidatePersonalProfile(profile);
            // Zero affected rows means no profile row exists yet for this user.
            int retval = Dal.Update(profile);
            if (retval == 0)
                throw new Exception("Failed to update personal profile. Make sure that the personal profile is already created.");
        }

        /// <summary>
        /// Updates the photo of the user.
        /// </summary>
        /// <param name="userId">ID of the user to update the photo of.</param>
        /// <param name="photo">image blob of the photo.</param>
        public void UpdatePhoto(Guid userId, byte[] photo)
        {
            // A null photo skips every check and is passed to the DAL as is.
            ValidatePhoto(photo);
            int retval = Dal.UpdatePhoto(userId, photo);
            if (retval == 0)
                throw new Exception("Failed to update personal profile. Make sure that the personal profile is already created.");

        }


        /// <summary>
        /// Gets the theme of the user with ID being userId.
        /// </summary>
        /// <param name="userId">ID of the user to set the theme of.</param>
        /// <returns>Theme of the user.</returns>
        public string GetTheme(Guid userId)
        {
            return Dal.GetTheme(userId);
        }


        /// <summary>
        /// Sets the theme of the user.
        /// </summary>
        /// <param name="userId">ID of the user to set the theme of.</param>
        /// <param name="theme">Theme of the user.</param>
        public void SetTheme(Guid userId, string theme)
        {
            // The theme is stored without validation.
            int retval = Dal.SetTheme(userId, theme);
            if (retval == 0)
                throw new Exception("Failed to update personal profile. Make sure that the personal profile is already created.");
        }

        /// <summary>
        /// Rules are checked in order and the first failure throws. [\S\s] matches any character,
        /// newlines included, so only length is tested: "Amy" (3 chars) passes. Country must be in
        /// 1..244 inclusive. DateOfBirth is compared with local time.
        /// </summary>
        private void ValidatePersonalProfile(PersonalProfile profile)
        {
            // First and last name must not be empty and must at least 3 characters long
            if (string.IsNullOrEmpty(profile.FirstName) || !Regex.IsMatch(profile.FirstName, @"^[\S\s]{3,50}$"))
                throw new InvalidArgumentException("First name must be between 4 and 50 characters long", "PersonalProfile.FirstName");

            // The last name follows the same 3 to 50 character rule as the first name.
            if (string.IsNullOrEmpty(profile.LastName) || !Regex.IsMatch(profile.LastName, @"^[\S\s]{3,50}$"))
                throw new InvalidArgumentException("Last name must be between 4 and 50 characters long", "PersonalProfile.LastName");

            // Education must not be empty and must be at least 4 characters long
            if (string.IsNullOrEmpty(profile.Education) || !Regex.IsMatch(profile.Education, @"^[\S\s]{4,50}$"))
                throw new InvalidArgumentException("Education must be between 4 and 50 characters long.", "PersonalProfile.Education");

            // Phone numbers if entered must have justt 6-30 characters long and only fromthese set : +()0-9
            if(!string.IsNullOrEmpty(profile.HomePhoneNo) && !Regex.IsMatch(profile.HomePhoneNo, @"^[\d()+]{6,30}$"))
                throw new InvalidArgumentException("Home phone number must be between 6 and 30 characters long and must consist of digits, plus(+) and parentheses only.", "PersonalProfile.HomePhoneNo");
            
            // The mobile number is required, unlike the home number. "+44(20)7946" (11 chars)
            // passes, but spaces, dashes and letters fail.
            if (string.IsNullOrEmpty(profile.MobilePhoneNo) || !Regex.IsMatch(profile.MobilePhoneNo, @"^[\d()+]{6,30}$"))
                throw new InvalidArgumentException("Mobile phone number must be between 6 and 30 characters long and must consist of digits, plus(+) and parentheses only.", "PersonalProfile.MobilePhoneNo");
            
            // City name if entered mustbe between 2 and 50 characters long
            if(!string.IsNullOrEmpty(profile.City) && !Regex.IsMatch(profile.City, @"^[\S\s]{2,50}$"))
                throw new InvalidArgumentException("City name must be between 2 and 50 characters long.", "PersonalProfile.City");

            // Address if entered must be between 5 and 500 characters long
            if(!string.IsNullOrEmpty(profile.Address) && !Regex.IsMatch(profile.Address, @"^[\S\s]{5,500}$"))
                throw new InvalidArgumentException("Address must be between 5 and 500 characters long.", "PersonalProfile.Address");

            //Country code must be between 1 and 244
            if (profile.Country < 1 || profile.Country > 244 )
                throw new InvalidArgumentException("Country code must be between 1 and 244.", "PersonalProfile.Country");

            //Date of birth must be no latter than current time
            if (profile.DateOfBirth > DateTime.Now)
                throw new InvalidArgumentException("Date of birth is newer than current date.", "PersonalProfile.DateOfBirth");
           
            
        }

        private void ValidatePhoto(byte[] photo)
        {
            if (photo != null)
            {
                // Starting as invalid means an oversized photo is rejected without being decoded.
                bool invaliddims = true;
                // Exactly 50000 bytes is still accepted. Non-image bytes make the Bitmap
                // constructor throw ArgumentException, not InvalidArgumentException.
                if (!(photo.Length > 50000))
                {
                    // Load the byte array as a stream for the Bitmap to accept
                    MemoryStream memstream = new MemoryStream(photo);
                    // Load the image
                    Bitmap _rawimage = new Bitmap(memstream);
                    // Get the image width and height and format in order to check if it is correct and valid
                    invaliddims = !(_rawimage.Width <= 90 && _rawimage.Height <= 120 &&
                        (_rawimage.RawFormat.Equals(ImageFormat.Jpeg) ||
                        _rawimage.RawFormat.Equals(ImageFormat.Gif) ||
                        _rawimage.RawFormat.Equals(ImageFormat.Png)));
                    // The Bitmap is disposed before its stream, because GDI+ needs the stream open
                    // for the whole lifetime of the image.
                    _rawimage.Dispose();
                    memstream.Dispose();
                }
                // if invalid dims then throw an exception that user has uploaded an invalid or unsafe photo
                if (invaliddims)
                    throw new InvalidArgumentException("Photo must be an 90*120 pixels JPEG, GIF or PNG picture with a max. size of 50KB.", "PersonalProfile.Photo");
            }
        }
    }
}
