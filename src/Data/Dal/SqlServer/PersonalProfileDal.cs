using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Quran.Data.Dal.SqlServer
{
    public class PersonalProfileDal
    {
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
            PersonalProfile profile = null;
            SqlCommand cmd = DalHelper.StoredProcedure("profile_personal_get", connection, "@uid", userId);
            DalHelper.Read(cmd, reader =>
            {
                profile = new PersonalProfile((Guid)reader[0], (string)reader[1], (string)reader[2], (string)reader[3],
                    TypeConverter.GetNullableString(reader[4]), (string)reader[5], TypeConverter.GetNullableString(reader[6]),
                    TypeConverter.GetNullableString(reader[7]), TypeConverter.GetNullableInt(reader[8]),
                    TypeConverter.GetNullableString(reader[9]), (Gender)(int)reader[10], TypeConverter.GetNullableString(reader[11]),
                    TypeConverter.GetNullableByte(reader[12]), TypeConverter.GetNullableInt(reader[13]), TypeConverter.GetNullableInt(reader[14]),
                    TypeConverter.GetNullableInt(reader[15]), TypeConverter.GetNullableInt(reader[16]), TypeConverter.GetNullableInt(reader[17]),
                    TypeConverter.GetNullableInt(reader[18]), TypeConverter.GetNullableInt(reader[19]));
            });
            return profile;
        }

        public int Create(PersonalProfile profile)
        {
            return DalHelper.Execute(CreateProfileCommand("profile_personal_create", profile));
        }

        /// <summary>
        /// Saves every field of the profile but the photo, which UpdatePhoto saves.
        /// </summary>
        public int Update(PersonalProfile profile)
        {
            return DalHelper.Execute(CreateProfileCommand("profile_personal_update", profile));
        }

        public int UpdatePhoto(Guid userId, byte[] photo)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("profile_personal_updatePhoto", connection, "@uid", userId);
            cmd.Parameters.Add("@photo", SqlDbType.VarBinary).Value = new SqlBinary(photo);
            return DalHelper.Execute(cmd);
        }

        public string GetTheme(Guid userId)
        {
            return (string)DalHelper.Scalar(DalHelper.StoredProcedure("profile_personal_getTheme", connection, "@uid", userId));
        }

        public int SetTheme(Guid userId, string theme)
        {
            SqlCommand cmd = DalHelper.StoredProcedure("profile_personal_setTheme", connection, "@uid", userId);
            cmd.Parameters.Add("@theme", SqlDbType.NVarChar).Value = new SqlString(theme);
            return DalHelper.Execute(cmd);
        }

        private SqlCommand CreateProfileCommand(string procedure, PersonalProfile p)
        {
            SqlCommand cmd = DalHelper.StoredProcedure(procedure, connection, "@uid", p.UserId);
            cmd.Parameters.Add("@first_name", SqlDbType.NVarChar).Value = new SqlString(p.FirstName);
            cmd.Parameters.Add("@last_name", SqlDbType.NVarChar).Value = new SqlString(p.LastName);
            cmd.Parameters.Add("@education", SqlDbType.NVarChar).Value = new SqlString(p.Education);
            cmd.Parameters.Add("@home_phone", SqlDbType.VarChar).Value = new SqlString(p.HomePhoneNo);
            cmd.Parameters.Add("@mobile_phone", SqlDbType.VarChar).Value = new SqlString(p.MobilePhoneNo);
            cmd.Parameters.Add("@address", SqlDbType.NVarChar).Value = new SqlString(p.Address);
            cmd.Parameters.Add("@occupation", SqlDbType.NVarChar).Value = new SqlString(p.Occupation);
            TypeConverter.CreateParamFromNullableInt(p.Country, "@country", cmd);
            cmd.Parameters.Add("@city", SqlDbType.NVarChar).Value = new SqlString(p.City);
            cmd.Parameters.Add("@gender", SqlDbType.Int).Value = new SqlInt32((int)p.Gender);
            cmd.Parameters.Add("@date_of_birth", SqlDbType.NVarChar).Value = new SqlString(p.PersianDateOfBirth);
            TypeConverter.CreateParamFromNullableInt(p.SavingScore, "@saving_score", cmd);
            TypeConverter.CreateParamFromNullableInt(p.WordsScore, "@words_score", cmd);
            TypeConverter.CreateParamFromNullableInt(p.ClassesScore, "@classes_score", cmd);
            TypeConverter.CreateParamFromNullableInt(p.ReadingScore, "@reading_score", cmd);
            TypeConverter.CreateParamFromNullableInt(p.GrammarScore, "@grammar_score", cmd);
            TypeConverter.CreateParamFromNullableInt(p.HugeWordsScore, "@huge_words_score", cmd);
            TypeConverter.CreateParamFromNullableInt(p.InitialLevel, "@initial_level", cmd);
            return cmd;
        }
    }
}
