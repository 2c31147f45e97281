/*
 * Holds one recorded event: its EVENT_TYPE outcome, a farm id, a pcid and the time it ran, each
 * readable and writable through a property. Being serializable, its four private fields are what a
 * formatter writes out.
 */
using System;

namespace FarmDatabase.SharedClasses
{
    [Serializable]
    public class FarmDatabaseEvent
    {
        private EVENT_TYPE eventType;
        private int farmId;

        private int pcid;
        public int Pcid
        {
            get { return pcid; }
            set { pcid = value; }
        }
        private DateTime executeTime;

        /// <summary>
        /// There is no parameterless constructor, so every instance starts with all four values
        /// supplied by the caller.
        /// </summary>
        public FarmDatabaseEvent(EVENT_TYPE eventType, int farmId, int pcid, DateTime executeTime)
        {
            this.eventType = eventType;
            this.farmId = farmId;
            this.pcid = pcid;
            this.executeTime = executeTime;
        }

        public EVENT_TYPE EventType
        {
            get { return eventType; }
            set { eventType = value; }
        }
        
        public int FarmId
        {
            get { return farmId; }
            set { farmId = value; }
        }

        public DateTime ExecuteTime
        {
            get { return executeTime; }
            set { executeTime = value; }
        }
    }
}
