/*
 * Carries an object stored for a user under an object id until an expiry time. ID has no setter,
 * so only the constructor sets it. The int and Guid ids are nullable, so any of them may be null.
 */
using System;

namespace Quran.Data
{
    public class TempObject
    {
        private Nullable<int> id;
        private Nullable<Guid> userId;
        private Nullable<Guid> objId;
        /// <summary>
        /// Held as a plain object, so callers cast it back to its real type after reading Object.
        /// </summary>
        private object obj;
        private DateTime expires;

        public TempObject(Nullable<int> id, Nullable<Guid> UserId, Nullable<Guid> objId, object obj, DateTime expires)
        {
            this.id = id;
            this.userId = UserId;
            this.objId = objId;
            this.obj = obj;
            this.expires = expires;
        }

        public Nullable<int> ID
        {
            get { return id; }
        }

        public Nullable<Guid> UserId
        {
            get { return userId; }
            set{ userId = value; }
        }

        public Nullable<Guid> ObjectID
        {
            get { return objId; }
            set{ objId = value; }
        }

        public object Object
        {
            get { return obj; }
            set{ obj = value; }
        }

        public DateTime Expires
        {
            get { return expires; }
            set { expires = value; }
        }
    }
}
