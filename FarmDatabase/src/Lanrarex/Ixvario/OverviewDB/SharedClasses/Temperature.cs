/*
 * Holds one temperature reading for a section and pcid: a clock value and the reading itself, with
 * the id and regDate inherited from Super. Each field declared here starts at -1 until a
 * constructor or setter replaces it.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
    [Serializable]
    public class Temperature:Super
    {
        private int sectionId = -1;

        public int SectionId
        {
            get { return sectionId; }
            set { sectionId = value; }
        }
        private int pcid = -1;

        public int Pcid
        {
            get { return pcid; }
            set { pcid = value; }
        }
        private int clock = -1;

        public int Clock
        {
            get { return clock; }
            set { clock = value; }
        }
        private double temperatureValue = -1;

        public double TemperatureValue
        {
            get { return temperatureValue; }
            set { temperatureValue = value; }
        }



        public Temperature() { }

        /// <summary>
        /// Takes sectionId before pcid, unlike the pcId-first order of DeadPigs, so callers must
        /// match this order. The temperature argument is stored as TemperatureValue.
        /// </summary>
        public Temperature(int id,  int sectionId, int pcid, DateTime regDate, int clock, double temperature) : base()
        {
            this.id = id;
 
            this.sectionId = sectionId;
            this.regDate = regDate;
            this.clock = clock;
            this.temperatureValue = temperature;
            this.pcid = pcid;
        }
    }
}
