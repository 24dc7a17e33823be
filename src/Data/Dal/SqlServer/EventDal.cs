/*
 * Writes one event record to SQL Server through the app_events_createEvent stored procedure,
 * mapping the Event's fields onto typed parameters. The instance keeps one connection, created in
 * the constructor and opened and closed around each call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using Quran.Data;

namespace Quran.Data.Dal.SqlServer
{
    public class EventDal
    {
        private SqlConnection connection;

        public EventDal()
        {
            this.connection = SqlConnectionFactory.GetNewConnection();
        }

        public int Create(Event ev)
        {
            SqlCommand cmd = new SqlCommand("app_events_createEvent", connection);
            cmd.CommandType = CommandType.StoredProcedure;

            TypeConverter.CreateParamFromNullableGuid(ev.UserId, "@user_id", cmd);
            cmd.Parameters.Add("@source", SqlDbType.VarChar).Value = new SqlString(ev.Source);
            // Level and priority are sent as their lowercased ToString text, so a value whose text
            // is Warning arrives as warning.
            cmd.Parameters.Add("@level", SqlDbType.VarChar).Value = new SqlString(ev.Level.ToString().ToLower());
            cmd.Parameters.Add("@priority", SqlDbType.VarChar).Value = new SqlString(ev.Priority.ToString().ToLower());
            cmd.Parameters.Add("@host", SqlDbType.VarChar).Value = new SqlString(ev.Host);
            cmd.Parameters.Add("@description", SqlDbType.VarChar).Value = new SqlString(ev.Description);
            cmd.Parameters.Add("@date_time", SqlDbType.DateTime).Value = new SqlDateTime(ev.DateOccured);
          
            try
            {
                connection.Open();
                // Returns the count ExecuteNonQuery reports; the finally block closes the
                // connection even when execution throws, so the instance stays usable.
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
