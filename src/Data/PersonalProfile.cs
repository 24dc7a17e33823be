/*
 * Holds one user's profile data, keyed by the user's Guid: contact and personal details,
 * self-assessment scores and the pre-test level. Apart from DateOfBirth, every property simply
 * reads or writes its own field. DateOfBirth is computed on each read from the stored Persian date
 * string, so changing PersianDateOfBirth changes it, and it cannot be set.
 */
using System;
using System.Globalization;

namespace Quran.Data
{
    /// <summary>
    /// Represents the personal profile of a user: personal details, self-assessment scores and the pre-test level.
    /// </summary>
    public class PersonalProfile
    {
        private Guid userId;
        private string firstName;
        private string lastName;
        private string education;
        private string homePhoneNo;
        private string mobilePhoneNo;
        private string address;
        private string occupation;
        /// <summary>
        /// Nullable, so an unset country is null rather than 0.
        /// </summary>
        private int? country;
        private string city;
        /// <summary>
        /// Not nullable: a profile built with the parameterless constructor gets the enum's default
        /// value.
        /// </summary>
        private Gender gender;
        /// <summary>
        /// Stored as given; nothing checks its format here, and only DateOfBirth interprets it.
        /// </summary>
        private string persianDateOfBirth;
        /// <summary>
        /// Kept as the array reference that was passed in; the class makes no copy, so changing the
        /// caller's array changes the photo.
        /// </summary>
        private byte[] photo;
        /// <summary>
        /// The six scores below and InitialLevel are nullable; null means no value was given, which
        /// is distinct from a score of 0.
        /// </summary>
        private int? savingScore;
        private int? wordsScore;
        private int? classesScore;
        private int? readingScore;
        private int? grammarScore;
        private int? hugeWordsScore;
        private int? initialLevel;

        public PersonalProfile()
        {
        }

        /// <summary>
        /// Assigns every field from its parameter with no checks; null strings, a null photo and
        /// null scores are all kept as given.
        /// </summary>
        public PersonalProfile(Guid userId, string firstName, string lastName, string education, string homePhoneNo,
            string mobilePhoneNo, string address, string occupation, int? country, string city, Gender gender,
            string persianDateOfBirth, byte[] photo, int? savingScore, int? wordsScore, int? classesScore,
            int? readingScore, int? grammarScore, int? hugeWordsScore, int? initialLevel)
        {
            this.userId = userId;
            this.firstName = firstName;
            this.lastName = lastName;
            this.education = education;
            this.homePhoneNo = homePhoneNo;
            this.mobilePhoneNo = mobilePhoneNo;
            this.address = address;
            this.occupation = occupation;
            this.country = country;
            this.city = city;
            this.gender = gender;
            this.persianDateOfBirth = persianDateOfBirth;
            this.photo = photo;
            this.savingScore = savingScore;
            this.wordsScore = wordsScore;
            this.classesScore = classesScore;
            this.readingScore = readingScore;
            this.grammarScore = grammarScore;
            this.hugeWordsScore = hugeWordsScore;
            this.initialLevel = initialLevel;
        }

        public Guid UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        public string Education
        {
            get { return education; }
            set { education = value; }
        }

        public string HomePhoneNo
        {
            get { return homePhoneNo; }
            set { homePhoneNo = value; }
        }

        public string MobilePhoneNo
        {
            get { return mobilePhoneNo; }
            set { mobilePhoneNo = value; }
        }

        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        public string Occupation
        {
            get { return occupation; }
            set { occupation = value; }
        }

        public int? Country
        {
            get { return country; }
            set { country = value; }
        }

        public string City
        {
            get { return city; }
            set { city = value; }
        }

        public Gender Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        /// <summary>
        /// Date of birth in the Persian calendar, as year/month/day.
        /// </summary>
        public string PersianDateOfBirth
        {
            get { return persianDateOfBirth; }
            set { persianDateOfBirth = value; }
        }

        /// <summary>
        /// Date of birth converted from PersianDateOfBirth; null when that is not a valid year/month/day.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get
            {
                // Accepts '/' or '-' between the parts. A null date is turned into an empty
                // string, which splits into one part and so yields null below.
                string[] parts = (persianDateOfBirth ?? "").Split('/', '-');
                int year, month, day;
                // Exactly three integer parts are needed: two parts, four parts or any non-numeric
                // part return null before the calendar is consulted.
                if (parts.Length != 3 || !int.TryParse(parts[0], out year) || !int.TryParse(parts[1], out month) || !int.TryParse(parts[2], out day))
                    return null;
                try
                {
                    // Converts the Persian year, month and day to a DateTime at midnight; the
                    // calendar checks the ranges itself.
                    return new PersianCalendar().ToDateTime(year, month, day, 0, 0, 0, 0);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Reached when ToDateTime throws ArgumentOutOfRangeException, for example for
                    // month 13 or a day beyond the month's length. The property then reports no
                    // date instead of throwing.
                    return null;
                }
            }
        }

        public byte[] Photo
        {
            get { return photo; }
            set { photo = value; }
        }

        public int? SavingScore
        {
            get { return savingScore; }
            set { savingScore = value; }
        }

        public int? WordsScore
        {
            get { return wordsScore; }
            set { wordsScore = value; }
        }

        public int? ClassesScore
        {
            get { return classesScore; }
            set { classesScore = value; }
        }

        public int? ReadingScore
        {
            get { return readingScore; }
            set { readingScore = value; }
        }

        public int? GrammarScore
        {
            get { return grammarScore; }
            set { grammarScore = value; }
        }

        public int? HugeWordsScore
        {
            get { return hugeWordsScore; }
            set { hugeWordsScore = value; }
        }

        /// <summary>
        /// Level the pre-test placed the user at; null until the pre-test is finished.
        /// </summary>
        public int? InitialLevel
        {
            get { return initialLevel; }
            set { initialLevel = value; }
        }
    }
}
