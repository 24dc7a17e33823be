/*
 * Stores an Event through EventDal and throws a plain Exception when the insert reports zero
 * affected rows.
 */
using System;
using Quran.Data.Dal.SqlServer;

namespace Quran.Data.Bll
{
    public class EventManager
    {
        EventDal Dal;

        public EventManager()
        {
            Dal = new EventDal();
        }
        public void Add(Event ev)
        {
            int affected = Dal.Create(ev);
            if (affected == 0)
            {
                throw new Exception("Failed to add event for an unknown reason.");
            }
        }

    }
}
