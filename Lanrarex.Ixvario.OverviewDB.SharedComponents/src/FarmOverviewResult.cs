/*
 * Collects the lists that one farm overview returns. For each of feeding, water, dead and
 * temperature there is one list by section and one by group. pH has a single list by scale and no
 * section or group lists. Every list starts empty rather than null, and each can be replaced
 * through its setter. The lists are untyped, so nothing here enforces what kind of entry each
 * holds.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
    [Serializable()]
	public class FarmOverviewResult
	{

        /// <summary>
        /// Creating the lists at declaration lets callers add to them right away. A setter can
        /// still put null back.
        /// </summary>
        private ArrayList feedingSections = new ArrayList();
        private ArrayList feedingGroups = new ArrayList();
        private ArrayList waterSections = new ArrayList();
        private ArrayList waterGroups = new ArrayList();
        private ArrayList deadSections = new ArrayList();
        private ArrayList deadGroups = new ArrayList();
        private ArrayList temperatureSections = new ArrayList();
        private ArrayList temperatureGroups = new ArrayList();
        /// <summary>
        /// Unlike the other measurements, pH has only this per-scale list.
        /// </summary>
        private ArrayList phScales = new ArrayList();
        
        public FarmOverviewResult()
		{
		}

        public ArrayList FeedingSections
        {
            get{return this.feedingSections;}
            set{this.feedingSections = value;}
        }
        public ArrayList FeedingGroups
        {
            get{return this.feedingGroups;}
            set{this.feedingGroups = value;}
        }
        public ArrayList WaterSections
        {
            get{return this.waterSections;}
            set{this.waterSections = value;}
        }
        public ArrayList WaterGroups
        {
            get{return this.waterGroups;}
            set{this.waterGroups = value;}
        }
        public ArrayList DeadSections
        {
            get{return this.deadSections;}
            set{this.deadSections = value;}
        }
        public ArrayList DeadGroups
        {
            get{return this.deadGroups;}
            set{this.deadGroups = value;}
        }
        public ArrayList TemperatureSections
        {
            get{return this.temperatureSections;}
            set{this.temperatureSections = value;}
        }
        public ArrayList TemperatureGroups
        {
            get{return this.temperatureGroups;}
            set{this.temperatureGroups = value;}
        }
        public ArrayList PhScales
        {
            get{return this.phScales;}
            set{this.phScales = value;}
        }

        }
}
