/*
 * Reads and writes a user's personal profile, photo and theme through SQL Server stored procedures
 * keyed by the user id. Each method opens the instance's single connection, runs one command and
 * closes it in a finally block, so calls on one instance must not overlap. Create and Update send
 * the same nineteen parameters: nullable ints go through TypeConverter.CreateParamFromNullableInt
 * and the rest are wrapped in Sql types. The photo is written only by UpdatePhoto, and Get maps a
 * row back by column position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    public class PersonalProfileDal
    {
        /// <summary>
        /// This is the instance's one connection; it is opened and closed around every call.
        /// </summary>
        private SqlConnection connection;

        public PersonalProfileDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }

        /// <summary>
        /// Returns the personal profile of the user, or null when the user has none.
        /// </summary>
        public PersonalProfile Get(Guid userId)
        {
            // Loops over every row but keeps the last one. When no row comes back, the result
            // stays null.
            PersonalProfile profile = null;
            SqlCommand cmd = new SqlCommand("profile_personal_get", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row has twenty columns read by position. Columns 0 to 3, 5 and 10
                        // are cast directly and must be non-null. Column 10 is unboxed as int and
                        // then cast to Gender, which C# allows for any int, even one that no
                        // Gender member names. The other columns may be NULL, and column 12 is
                        // read as a nullable byte.
                        profile = new PersonalProfile((Guid)reader[0], (string)reader[1], (string)reader[2], (string)reader[3],
                            TypeConverter.GetNullableString(reader[4]), (string)reader[5], TypeConverter.GetNullableString(reader[6]),
                            TypeConverter.GetNullableString(reader[7]), TypeConverter.GetNullableInt(reader[8]),
                            TypeConverter.GetNullableString(reader[9]), (Gender)(int)reader[10], TypeConverter.GetNullableString(reader[11]),
                            TypeConverter.GetNullableByte(reader[12]), TypeConverter.GetNullableInt(reader[13]), TypeConverter.GetNullableInt(reader[14]),
                            TypeConverter.GetNullableInt(reader[15]), TypeConverter.GetNullableInt(reader[16]), TypeConverter.GetNullableInt(reader[17]),
                            TypeConverter.GetNullableInt(reader[18]), TypeConverter.GetNullableInt(reader[19]));
                    }
                }
            }
            finally
            {
                connection.Close();
            }
            return profile;
        }

        /// <summary>
        /// Returns the rows the procedure reports as affected. The photo is not among the
        /// parameters.
        /// </summary>
        public int Create(PersonalProfile profile)
        {
            SqlCommand cmd = new SqlCommand("profile_personal_create", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(profile.UserId);
            cmd.Parameters.Add("@first_name", SqlDbType.NVarChar).Value = new SqlString(profile.FirstName);
            cmd.Parameters.Add("@last_name", SqlDbType.NVarChar).Value = new SqlString(profile.LastName);
            cmd.Parameters.Add("@education", SqlDbType.NVarChar).Value = new SqlString(profile.Education);
            // Both phone numbers go as VarChar, not NVarChar like the other text fields, so they
            // travel as non-Unicode text.
            cmd.Parameters.Add("@home_phone", SqlDbType.VarChar).Value = new SqlString(profile.HomePhoneNo);
            cmd.Parameters.Add("@mobile_phone", SqlDbType.VarChar).Value = new SqlString(profile.MobilePhoneNo);
            cmd.Parameters.Add("@address", SqlDbType.NVarChar).Value = new SqlString(profile.Address);
            cmd.Parameters.Add("@occupation", SqlDbType.NVarChar).Value = new SqlString(profile.Occupation);
            // Country and the scores are nullable ints, so a helper adds them to cmd in place of
            // the Add(...).Value pattern used for the other fields.
            TypeConverter.CreateParamFromNullableInt(profile.Country, "@country", cmd);
            cmd.Parameters.Add("@city", SqlDbType.NVarChar).Value = new SqlString(profile.City);
            // Gender is sent as its int value, which is the same int that Get casts back to
            // Gender.
            cmd.Parameters.Add("@gender", SqlDbType.Int).Value = new SqlInt32((int)profile.Gender);
            // The birth date goes as the Persian date string exactly as held, in an NVarChar
            // parameter, with no parsing or DateTime conversion here.
            cmd.Parameters.Add("@date_of_birth", SqlDbType.NVarChar).Value = new SqlString(profile.PersianDateOfBirth);
            TypeConverter.CreateParamFromNullableInt(profile.SavingScore, "@saving_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.WordsScore, "@words_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.ClassesScore, "@classes_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.ReadingScore, "@reading_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.GrammarScore, "@grammar_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.HugeWordsScore, "@huge_words_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.InitialLevel, "@initial_level", cmd);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Saves every field of the profile but the photo, which UpdatePhoto saves.
        /// </summary>
        public int Update(PersonalProfile profile)
        {
            // Uses the same parameter set as Create against the update procedure, and returns the
            // affected-row count.
            SqlCommand cmd = new SqlCommand("profile_personal_update", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(profile.UserId);
            cmd.Parameters.Add("@first_name", SqlDbType.NVarChar).Value = new SqlString(profile.FirstName);
            cmd.Parameters.Add("@last_name", SqlDbType.NVarChar).Value = new SqlString(profile.LastName);
            cmd.Parameters.Add("@education", SqlDbType.NVarChar).Value = new SqlString(profile.Education);
            cmd.Parameters.Add("@home_phone", SqlDbType.VarChar).Value = new SqlString(profile.HomePhoneNo);
            cmd.Parameters.Add("@mobile_phone", SqlDbType.VarChar).Value = new SqlString(profile.MobilePhoneNo);
            cmd.Parameters.Add("@address", SqlDbType.NVarChar).Value = new SqlString(profile.Address);
            cmd.Parameters.Add("@occupation", SqlDbType.NVarChar).Value = new SqlString(profile.Occupation);
            TypeConverter.CreateParamFromNullableInt(profile.Country, "@country", cmd);
            cmd.Parameters.Add("@city", SqlDbType.NVarChar).Value = new SqlString(profile.City);
            cmd.Parameters.Add("@gender", SqlDbType.Int).Value = new SqlInt32((int)profile.Gender);
            cmd.Parameters.Add("@date_of_birth", SqlDbType.NVarChar).Value = new SqlString(profile.PersianDateOfBirth);
            TypeConverter.CreateParamFromNullableInt(profile.SavingScore, "@saving_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.WordsScore, "@words_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.ClassesScore, "@classes_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.ReadingScore, "@reading_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.GrammarScore, "@grammar_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.HugeWordsScore, "@huge_words_score", cmd);
            TypeConverter.CreateParamFromNullableInt(profile.InitialLevel, "@initial_level", cmd);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes the photo bytes alone. No Size is set on the parameter and no length check is
        /// made here.
        /// </summary>
        public int UpdatePhoto(Guid userId, byte[] photo)
        {
            SqlCommand cmd = new SqlCommand("profile_personal_updatePhoto", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@photo", SqlDbType.VarBinary).Value = new SqlBinary(photo);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the theme of the user, or null when the user has none.
        /// </summary>
        public string GetTheme(Guid userId)
        {
            SqlCommand cmd = new SqlCommand("profile_personal_getTheme", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            try
            {
                connection.Open();
                // ExecuteScalar gives DBNull for a NULL column and null when no row comes back.
                // The first case is handled by this branch, and the string cast below turns the
                // second into null.
                object theme = cmd.ExecuteScalar();
                if (theme == DBNull.Value)
                    return null;
                return (string)theme;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Stores the theme text as an NVarChar and returns the affected-row count.
        /// </summary>
        public int SetTheme(Guid userId, string theme)
        {
            SqlCommand cmd = new SqlCommand("profile_personal_setTheme", connection);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@uid", SqlDbType.UniqueIdentifier).Value = new SqlGuid(userId);
            cmd.Parameters.Add("@theme", SqlDbType.NVarChar).Value = new SqlString(theme);
            try
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
