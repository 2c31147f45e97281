/*
 * Carries one feeding usage record for a group and section at a registration date: the Kg, Fesv
 * and Fedr values, plus pcId and farmId, on top of the id and regDate inherited from Super. Each
 * field declared here starts at -1, so any value that no constructor or setter supplies reads -1.
 * Two constructors differ only in whether pcId and farmId are given.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
    [Serializable]
    public class FeedingUsage : Super
    {
        private int groupId = -1;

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
        private double kg = -1;

        public double Kg
        {
            get { return kg; }
            set { kg = value; }
        }
        private double fesv = -1;

        public double Fesv
        {
            get { return fesv; }
            set { fesv = value; }
        }
        private double fedr = -1;

        public double Fedr
        {
            get { return fedr; }
            set { fedr = value; }
        }

        private int pcId = -1;

        public int PcId
        {
            get { return pcId; }
            set { pcId = value; }
        }

        private int farmId = -1;

        public int FarmId
        {
            get { return farmId; }
            set { farmId = value; }
        }

        /// <summary>
        /// Leaves every field declared here at -1.
        /// </summary>
        public FeedingUsage() { }

        /// <summary>
        /// Leaves PcId and FarmId at -1. Use the nine-argument overload when those values are
        /// known.
        /// </summary>
        public FeedingUsage(int id, int groupId, int sectionId, DateTime regDate, double kg, double fesv, double fedr) : base()
        {
            this.id = id;
            this.groupId = groupId;
            this.sectionId = sectionId;
            this.regDate = regDate;
            this.kg = kg;
            this.fesv = fesv;
            this.fedr = fedr;
        }
        /// <summary>
        /// Makes the same assignments as the seven-argument constructor, plus pcId and farmId. For
        /// example, passing pcId 3 and farmId 7 gives a record whose PcId is 3 and FarmId is 7,
        /// instead of the -1 that the shorter overload keeps.
        /// </summary>
        public FeedingUsage(int id, int groupId, int sectionId, DateTime regDate, double kg, double fesv, double fedr, int pcId, int farmId) : base()
        {
            this.id = id;
            this.groupId = groupId;
            this.sectionId = sectionId;
            this.regDate = regDate;
            this.kg = kg;
            this.fesv = fesv;
            this.fedr = fedr;
            this.pcId = pcId;
            this.farmId = farmId;
        }
    }
}
