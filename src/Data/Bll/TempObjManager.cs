/*
 * Creates a TempObjectDal on construction and keeps it in a private field.
 */
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    public class TempObjManager
    {
        private TempObjectDal dal;

        public TempObjManager()
        {
            dal = new TempObjectDal();
        }
    }
}
