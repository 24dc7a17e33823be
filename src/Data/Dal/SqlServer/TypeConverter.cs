/*
 * Converts between raw ADO.NET values and nullable .NET types. The GetNullable methods turn a
 * value read from the database into null when it is DBNull. The CreateParamFromNullable methods
 * add a typed SqlParameter to a command and send DBNull.Value when the argument has no value.
 */
#region Using Directives

using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;

#endregion

namespace Quran.Data.Dal.SqlServer {
	/// <summary>
	/// Provides utility methods for database conversions application needs.
	/// </summary>
	public static class TypeConverter {
		public static Nullable<Int32> GetNullableInt(object value) {
			// value must not be null, since GetType on a null reference throws
			// NullReferenceException; only DBNull maps to null.
			if (value.GetType().Equals(typeof(DBNull))) {
				return null;
			} else {
				// This is an unboxing cast, so the boxed value must be exactly an Int32; a boxed
				// Int64 or Int16 throws InvalidCastException.
				return (int)value;
			}
		}

		public static String GetNullableString(object value) {
			if (value.GetType().Equals(typeof(DBNull))) {
				return null;
			} else {
				return (String)value;
			}
		}

		public static Byte[] GetNullableByte(object value) {
			if (value.GetType().Equals(typeof(DBNull))) {
				return null;
			} else {
				return (Byte[])value;
			}
		}

		public static Nullable<Boolean> GetNullableBool(object value) {
			if (value.GetType().Equals(typeof(DBNull))) {
				return null;
			} else {
				return (bool)value;
			}
		}

		public static Nullable<DateTime> GetNullableDateTime(object value) {
			if (value.GetType().Equals(typeof(DBNull))) {
				return null;
			} else {
				return (DateTime)value;
			}
		}

		public static void CreateParamFromNullableInt(Nullable<Int32> value,
			string paramName, SqlCommand command) {
			// Each call adds one more parameter to command.Parameters. For example, value 5
			// becomes SqlInt32 5, and a null value becomes DBNull.Value, which SQL Server receives
			// as NULL.
			SqlParameter param = command.Parameters.Add(paramName, SqlDbType.Int);
			if (value.HasValue) {
				param.Value = new SqlInt32((int)value);
			} else {
				param.Value = DBNull.Value;
			}
		}

		public static void CreateParamFromNullableGuid(Nullable<Guid> value,
			string paramName, SqlCommand command) {
			SqlParameter param = command.Parameters.Add(paramName, SqlDbType.UniqueIdentifier);
			if (value.HasValue) {
				param.Value = new SqlGuid((Guid)value);
			} else {
				param.Value = DBNull.Value;
			}
		}

		public static void CreateParamFromNullableBool(bool? value,
			string paramName, SqlCommand command) {
			SqlParameter param = command.Parameters.Add(paramName, SqlDbType.Bit);
			if (value.HasValue) {
				param.Value = new SqlBoolean((bool)value);
			} else {
				param.Value = DBNull.Value;
			}
		}

		public static void CreateParamFromNullableDateTime(DateTime? value, string paramName, SqlCommand command) {
			SqlParameter param = command.Parameters.Add(paramName, SqlDbType.DateTime);
			if (value.HasValue) {
				param.Value = new SqlDateTime((DateTime)value);
			} else {
				param.Value = DBNull.Value;
			}
		}
	}
}
