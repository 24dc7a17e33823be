/*
 * Defines NahvGroup, which ties a group id and name to a NahvList, and NahvGroupList, a List of
 * such groups that has a capacity constructor.
 */
using System.Collections.Generic;

namespace Quran.Data
{
    public class NahvGroupList : List<NahvGroup>
     {
        public NahvGroupList()
        {
        }

        /// <summary>
        /// Capacity only sizes the backing store; the list starts empty.
        /// </summary>
        public NahvGroupList(int capacity)
            : base(capacity)
        {
        }
     }

    /// <summary>
    /// Represent NahvGroup
    /// </summary>
    public class NahvGroup
    {
        private int groupId;
        private string groupName;
        private NahvList nahvList;

         /// <summary>
         /// Leaves the id at 0 and the name and list null.
         /// </summary>
         public NahvGroup()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
         /// <param name="groupId">Group Id</param>
        /// <param name="nahvList">NahvList : a list of nahv in group</param>
        public NahvGroup(int groupId, NahvList nahvList)
        {
            // This constructor takes no name, so GroupName stays null until it is set.
            this.groupId = groupId;
            this.nahvList = nahvList;
        }
        
         public int GroupId
        {
             get { return groupId; }
            set { groupId = value; }
        }

         public string GroupName
        {
             get { return groupName; }
            set { groupName = value; }
        }


        public  NahvList NahvList
        {
            get { return nahvList; }
            set { nahvList = value; }

        }
    }
}
