/*
 * Exercises the account side of the Api and Bll layers against the data Library.Init prepares:
 * registering, logging in and out, password recovery and change, the personal profile with its
 * photo and theme, and a user's notes. Most tests first call Library.LogInNewUser, whose returned
 * username is then logged in. Calls that take no user argument, such as ChangePassword, UserNote
 * or PersonalProfile, act for that user through Authenticator. The integer results are the Api's
 * status codes, and each assert ties one code to one case.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Quran.Api;
using Quran.Data;
using Quran.Data.Bll;
using Xunit;

namespace Quran.Tests
{
    public class AccountsTests
    {
        public AccountsTests()
        {
            // xUnit builds a new instance for each test, so Library.Init runs before every test.
            Library.Init();
        }

        [Fact]
        public void RegisterUser()
        {
            // "n" plus ten hex digits of a fresh Guid gives a name that no earlier run has
            // registered, so the first Create returns 1 and not the duplicate result checked at
            // the end.
            string username = "n" + Guid.NewGuid().ToString("N").Substring(0, 10);

            Assert.Equal(1, Api.User.Create(username, "secret1", "q?", "a", "n@example.com"));
            Quran.Data.User user = Api.User.Get(username);
            Assert.Equal("n@example.com", user.Email);
            // The stored password is the GetEncryptedPassword output, so the same plain text must
            // give the same stored value.
            Assert.Equal(Quran.Data.User.GetEncryptedPassword("secret1"), user.EncryptedPassword);
            // A second Create with a username already taken returns 9, even with a different
            // password.
            Assert.Equal(9, Api.User.Create(username, "other1", "q?", "a", "n@example.com"));
        }

        [Fact]
        public void LogInAndOut()
        {
            string username = Library.LogInNewUser("secret1");

            Assert.Equal(Api.User.Get(username).UserId, Authenticator.GetUserId());
            // Authenticate returns 2 for a wrong password and 3 for an unknown username.
            Assert.Equal(2, Authenticator.Authenticate(username, "wrong1"));
            Assert.Equal(3, Authenticator.Authenticate("nobody.here", "secret1"));
            Assert.Equal(1, Authenticator.Logout());
            // After Logout, GetUserId gives Guid.Empty.
            Assert.Equal(Guid.Empty, Authenticator.GetUserId());
        }

        [Fact]
        public void RecoverAndChangePassword()
        {
            string username = Library.LogInNewUser("secret1");

            Assert.Equal(1, Api.User.ValidateRecoverPassword(username, "نام مادر؟", "مریم"));
            Assert.Equal(2, Api.User.ValidateRecoverPassword(username, "?", "مریم"));
            Assert.Equal(3, Api.User.ValidateRecoverPassword(username, "نام مادر؟", "?"));
            Assert.Equal(0, Api.User.ValidateRecoverPassword("nobody.here", "نام مادر؟", "مریم"));
            Assert.Equal(1, Api.User.UpdatePassword(username, "second1"));
            Assert.Equal(1, Authenticator.Authenticate(username, "second1"));

            // ChangePassword acts for the logged-in user and checks the current password first, so
            // the old secret1 is refused with 0 after UpdatePassword has replaced it.
            Assert.Equal(0, Api.User.ChangePassword("secret1", "third1"));
            Assert.Equal(1, Api.User.ChangePassword("second1", "third1"));
            Assert.Equal(2, Authenticator.Authenticate(username, "second1"));
            Assert.Equal(1, Authenticator.Authenticate(username, "third1"));

            Quran.Data.User user = Api.User.Get(username);
            user.Email = "not-an-email";
            // Update throws InvalidArgumentException on a malformed email, and the stored address
            // stays unchanged.
            Assert.Throws<InvalidArgumentException>(() => new UserManager().Update(user));
            Assert.Equal(username + "@example.com", Api.User.Get(username).Email);
        }

        [Fact]
        public void PersonalProfile()
        {
            Library.LogInNewUser("secret1");
            Api.PersonalProfile profile = new Api.PersonalProfile(Library.AppPath);
            // HasPersonalProfile is false until Library.CreateProfile has run for the logged-in
            // user.
            Assert.False(profile.HasPersonalProfile());

            Library.CreateProfile();
            Assert.True(profile.HasPersonalProfile());
            // The birth date is given as a Solar Hijri string: 1365/01/01 is read back as 21 March
            // 1986.
            Assert.Equal(0, profile.Update("مریم", "احمدی", "دکترا", null, "+989121234567", null, null, 98, null, Gender.Female, "1365/01/01"));
            Assert.Equal(0, profile.SetScores(1, 2, 0, 2, 2, 2));
            // A 90 by 120 PNG is accepted with 0, while the wider 120 by 90 image in the next test
            // is refused with 1.
            Assert.Equal(0, profile.SetPhoto(Convert.ToBase64String(Png(90, 120))));
            profile.SetTheme(Authenticator.GetUserId(), "green");

            Quran.Data.PersonalProfile read = profile.Get();
            Assert.Equal("مریم", read.FirstName);
            Assert.Equal(Gender.Female, read.Gender);
            Assert.Null(read.HomePhoneNo);
            Assert.Equal(new DateTime(1986, 3, 21), read.DateOfBirth);
            Assert.Equal(2, read.WordsScore);
            // Comparing with a fresh Png call relies on a blank bitmap of the same size encoding
            // to the same bytes.
            Assert.Equal(Png(90, 120), read.Photo);
            // InitialLevel stays null until the pre-test has run.
            Assert.Null(read.InitialLevel);
            Assert.Equal("green", profile.GetTheme(Authenticator.GetUserId()));
        }

        [Fact]
        public void PersonalProfileRefusesInvalidFieldsAndASecondProfile()
        {
            Library.LogInNewUser("secret1");
            using (Library.WebRequest())
            {
                Api.PersonalProfile profile = new Api.PersonalProfile(Library.AppPath);

                // Get returns null while the user has no profile, and Update then returns 2.
                Assert.Null(profile.Get());
                Assert.Equal(2, profile.Update("رضا", "کریمی", "کارشناسی", null, "09121234567", null, null, 98, null, Gender.Male, "1360/05/12"));
                // Each of these Create calls differs from a valid call in one field: a two-letter
                // first name, the year 1500, or a four-digit phone number. Each returns 1 and
                // creates no profile.
                Assert.Equal(1, profile.Create("رض", "کریمی", "کارشناسی", null, "09121234567", null, null, 98, null, Gender.Male, "1360/05/12"));
                Assert.Equal(1, profile.Create("رضا", "کریمی", "کارشناسی", null, "09121234567", null, null, 98, null, Gender.Male, "1500/01/01"));
                Assert.Equal(1, profile.Create("رضا", "کریمی", "کارشناسی", null, "0912", null, null, 98, null, Gender.Male, "1360/05/12"));
                Assert.False(profile.HasPersonalProfile());
                Library.CreateProfile();
                Assert.Equal(1, profile.SetPhoto(Convert.ToBase64String(Png(120, 90))));
                // Once a profile exists, another Create returns 2.
                Assert.Equal(2, profile.Create("رضا", "کریمی", "کارشناسی", null, "09121234567", null, null, 98, null, Gender.Male, "1360/05/12"));
            }
        }

        [Fact]
        public void SaveUserPhotoInFileSystem()
        {
            Library.LogInNewUser("secret1");

            Api.PersonalProfile profile = new Api.PersonalProfile(Library.AppPath);
            // Returns 1 and writes the photo as UsersPhoto\<user id>.jpg under AppPath. Three
            // bytes that are not an image return 0.
            Assert.Equal(1, profile.SaveUserPhotoInFileSytem(Png(90, 120)));
            Assert.True(File.Exists(Library.AppPath + "\\UsersPhoto\\" + Authenticator.GetUserId() + ".jpg"));
            Assert.Equal(0, profile.SaveUserPhotoInFileSytem(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void Notes()
        {
            Library.LogInNewUser("secret1");
            UserNote notes = new UserNote();

            // Locations are chapter-verse strings in the same form as VerseInf.
            Assert.Equal(1, notes.Create("آیه را حفظ کنم", "1-1", "review"));
            Assert.Equal(1, notes.Create("معنای رحمان", "1-3", "meaning"));
            Assert.Equal(1, notes.Create("تفسیر را بخوانم", "1-3", "review"));
            Assert.Equal(3, notes.GetAllNotes().Count);
            Assert.Equal(2, notes.GetNotesByLocation("1-3").Count);
            Assert.Contains("1-3", notes.GetNoteLocations());

            // An empty string leaves that filter out. Text alone finds the one note containing the
            // word, and type plus location find the single review note at 1-3.
            UserNoteList found = notes.Search("رحمان", "", "");
            UserNotes note = Assert.Single(found);
            Assert.Equal("meaning", note.type);
            Assert.Single(notes.Search("", "review", "1-3"));

            Assert.Equal(1, notes.Update(note.NoteId, "معنای رحمان: بخشنده", "meaning"));
            Assert.Equal("معنای رحمان: بخشنده", notes.GetNoteByNoteId(note.NoteId).Text);
            Assert.Equal(1, notes.DeleteOneNote(note.NoteId));
            Assert.Null(notes.GetNoteByNoteId(note.NoteId));
            // After the meaning note is deleted, this removes the other note at 1-3, leaving only
            // the note at 1-1.
            Assert.Equal(1, notes.DeleteAllLocationNotes("1-3"));
            Assert.Single(notes.GetAllNotes());
            Assert.Equal(1, notes.DeleteAllNotes());
            Assert.Empty(notes.GetAllNotes());
        }

        /// <summary>
        /// Encodes a blank bitmap of the given size as PNG bytes; the profile tests use it for
        /// upright and wide photos.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
