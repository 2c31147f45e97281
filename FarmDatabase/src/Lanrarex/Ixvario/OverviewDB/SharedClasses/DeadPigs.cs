/*
 * Carries one dead-pig registration: pcId, group, section, count and average weight, plus the id
 * and regDate fields inherited from Super. Every field declared here starts at -1, and the
 * parameterless constructor leaves them that way until the properties are set.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
    [Serializable]
    public class DeadPigs:Super
    {
        private int pcId = -1;

        public int PcId
        {
            get { return pcId; }
            set { pcId = value; }
        }
        private int groupId =-1;

        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }
        private int sectionId = -1;

        public int SectionId
        {
            get { return sectionId; }
            set { sectionId = value; }
        }


        private double avgWeight = -1;

        public double AvgWeight
        {
            get { return avgWeight; }
            set { avgWeight = value; }
        }
        private int deadPigsCount = -1;

        public int DeadPigsCount
        {
            get { return deadPigsCount; }
            set { deadPigsCount = value; }
        }


        public DeadPigs() { }

        /// <summary>
        /// The deadPigs argument is stored as DeadPigsCount. The argument order is id, pcId,
        /// groupId, sectionId, regDate, count, weight, so swapping two int arguments still compiles
        /// but files the values under the wrong fields.
        /// </summary>
        public DeadPigs(int id, int pcId, int groupId, int sectionId, DateTime regDate, int deadPigs, double avgWeight) : base()
        {
            this.pcId = pcId;
            this.id = id;
            this.groupId = groupId;
            this.sectionId = sectionId;
            this.regDate = regDate;
            this.deadPigsCount = deadPigs;
            this.avgWeight = avgWeight;
        }
    }

    

    
    
}
