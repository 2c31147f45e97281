/*
 * Pairs a pcId with a last-fetch DateTime. Both are set by the only constructor and can be changed
 * later through their properties.
 */
using System;

namespace FarmDatabase.SharedClasses
{
    [Serializable]
    public class PcIdFetchDate
    {
        private int pcId;
        private DateTime lastFetchDate;

        public PcIdFetchDate(int pcId, DateTime lastFetchDate)
        {
            this.pcId = pcId;
            this.lastFetchDate = lastFetchDate;
        }

        public int PcId
        {
            get { return pcId; }
            set { pcId = value; }
        }

        public DateTime LastFetchDate
        {
            get { return lastFetchDate; }
            set { lastFetchDate = value; }
        }
    }

    
}
