/*
 * Gets its SqlConnection from SqlConnectionFactory in the constructor and offers create, get and
 * delete by int id or by a user Guid and object Guid pair. As written, these methods return 0 or
 * null without using the connection.
 */
using System;
using System.Data.SqlClient;

namespace Quran.Data.Dal.SqlServer
{
    public class TempObjectDal
    {
        private SqlConnection connection;

        public TempObjectDal()
        {
            connection = SqlConnectionFactory.GetNewConnection();
        }
        public int Create(TempObject obj) { return 0; }

        public TempObject Get(int id) { return null; }

        public TempObject Get(Guid UserId,Guid objId) { return null; }

        public int Delete(int id){ return 0; }

        public int Delete(Guid UserId, Guid objId){ return 0; }
    }
}
