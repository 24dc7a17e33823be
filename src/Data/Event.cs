/*
 * Holds one logged event: an optional user, source, host, description, level, priority and time,
 * each readable and writable through its own property.
 */
using System;

namespace Quran.Data
{
    public class Event
    {
        /// <summary>
        /// Nullable, so an event need not belong to any user; it is null after the parameterless
        /// constructor.
        /// </summary>
        private Guid? userId;

        private string source;

        private string host;

        private string description;

        /// <summary>
        /// Any EventLevel value is stored as given, with no check that it is a defined member.
        /// </summary>
        private EventLevel level;

        private EventPriority priority;

        private DateTime dateOccured;

        /// <summary>
        /// Leaves the strings null, level and priority at their zero values and dateOccured at
        /// DateTime.MinValue.
        /// </summary>
        public Event()
        {
        }

        /// <summary>
        /// The arguments come in a different order from the fields: host is fifth and description
        /// sixth, and both are strings, so passing them in swapped places still compiles.
        /// </summary>
        public Event(Guid? UserId, string source, EventLevel level, EventPriority priority,string host, string description, DateTime dateOccured)
        {
            this.userId = UserId;
            this.source = source;
            this.level = level;
            this.priority = priority;
            this.host = host;
            this.description = description;
            this.dateOccured = dateOccured;
        }
        public Guid? UserId
        {
            get
            {
                return this.userId;
            }
            set
            {
                userId = value;
            }
        }

        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                source = value;
            }
        }

        public EventLevel Level
        {
            get
            {
                return this.level;
            }
            set
            {
                level = value;
            }
        }

        public EventPriority Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                priority = value;
            }
        }

        public string Host
        {
            get
            {
                return this.host;
            }
            set
            {
                host=value;
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                description = value;
            }
        }
        /// <summary>
        /// The setter stores the value as given, so the DateTime keeps whatever Kind the caller
        /// gave it.
        /// </summary>
        public DateTime DateOccured
        {
            get
            {
                return this.dateOccured;
            }
            set
            {
                dateOccured = value;
            }
        }
    }
}
