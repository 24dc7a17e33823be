/*
 * Data holder for a nahv role: a role id and description, a tabloid id and description, a
 * NahvGroup and a lessonRelated number, each exposed through a read-write property.
 */
namespace Quran.Data {
	/// <summary>
	/// Represents a nahv object.
	/// </summary>
	public class Nahv {

		#region Fields
		private int roleId;
		private int roleTabloidId;
		private int lessonRelated;
		private string roleDescription;
		private string roleTabloidDescription;
		private NahvGroup groupList;
		#endregion

		#region Constructors

		/// <summary>
		/// Sets every field except roleDescription, which stays null until RoleDescription is
		/// assigned.
		/// </summary>
		public Nahv(int roleId, int roleTabloidId, string roleTabloidDescription, NahvGroup groupList,int lessonRelated) {
			this.roleId = roleId;
			this.roleTabloidId = roleTabloidId;
			this.roleTabloidDescription = roleTabloidDescription;
			this.groupList = groupList;
			this.lessonRelated = lessonRelated;
		}

		/// <summary>
		/// Sets only the tabloid id and description; RoleId and LessonRelated stay 0 and GroupList
		/// stays null.
		/// </summary>
		public Nahv(int roleTabloidId, string roleTabloidDescription) {
			this.roleTabloidId = roleTabloidId;
			this.roleTabloidDescription = roleTabloidDescription;
		}

		/// <summary>
		/// Leaves all fields at their defaults.
		/// </summary>
		public Nahv() {
		}
		#endregion

		#region Properties
		public int RoleId {
			get { return roleId; }
			set { roleId = value; }
		}

		public int RoleTabloidId {
			get { return roleTabloidId; }
			set { roleTabloidId = value; }
		}

		public string RoleDescription {
			get { return roleDescription; }
			set { roleDescription = value; }
		}
		
		public string RoleTabloidDescription {
			get { return roleTabloidDescription; }
			set { roleTabloidDescription = value; }
		}

		public NahvGroup GroupList {
			get { return groupList; }
			set { groupList = value; }
		}

		public int LessonRelated
		{
			get { return lessonRelated; }
			set { lessonRelated = value; }
		}
		#endregion
		
		
	}
}
