using System;
using System.Collections;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A pen of a PC: its pigs, feeding settings and the sows on it (SowHT, Sow by SowId).
    /// Tid to RetDatoTid are the record's version fields, as on Sow.
    /// </summary>
    [Serializable]
    public class Pen
    {
        private Hashtable sowHT = new Hashtable();

        public Pen()
        {
        }

        /// <summary>
        /// The numbers arrive as the database columns hold them: deviation as the character's
        /// code, deviation percent as a double and valve status as its number.
        /// </summary>
        public Pen(int tid, int nexttID, int prevtID, int recStatus, int oprAf, long oprDatoTid, int retAf, long retDatoTid,
            int id, string name, int days, double weight, int noOfSows, int noOfPigs, int mixture,
            double deviation, int deviationDays, double deviationPercent, double distributionQuantityKg,
            double percentOfMaxDailyQuantity, int penDays, double summation, double fixedQuantity,
            int valveStatus, int feedingValve_Id, int section_Id, int section_tID, int group_ID, int curve_ID,
            string multiphaseMixture, int prevGroupId, int pcId)
        {
            Tid = tid;
            NexttID = nexttID;
            PrevtID = prevtID;
            RecStatus = recStatus;
            OprAf = oprAf;
            OprDatoTid = oprDatoTid;
            RetAf = retAf;
            RetDatoTid = retDatoTid;
            Id = id;
            Name = name;
            Days = days;
            Weight = weight;
            NoOfSows = noOfSows;
            NoOfPigs = noOfPigs;
            Mixture = mixture;
            Deviation = (char)deviation;
            DeviationDays = deviationDays;
            DeviationPercent = (int)deviationPercent;
            DistributionQuantityKg = distributionQuantityKg;
            PercentOfMaxDailyQuantity = percentOfMaxDailyQuantity;
            PenDays = penDays;
            Summation = summation;
            FixedQuantity = fixedQuantity;
            ValveStatus = (FEEDINGVALVE_STATUS)valveStatus;
            FeedingValve_Id = feedingValve_Id;
            Section_Id = section_Id;
            Section_tID = section_tID;
            Group_ID = group_ID;
            Curve_ID = curve_ID;
            MultiphaseMixture = multiphaseMixture;
            PrevGroupId = prevGroupId;
            PcId = pcId;
        }

        public int Tid { get; set; }
        public int NexttID { get; set; }
        public int PrevtID { get; set; }
        public int RecStatus { get; set; }
        public int OprAf { get; set; }
        public long OprDatoTid { get; set; }
        public int RetAf { get; set; }
        public long RetDatoTid { get; set; }

        public int Id { get; set; }
        /// <summary>
        /// The PC (PDB id) the pen belongs to.
        /// </summary>
        public int PcId { get; set; }
        public string Name { get; set; }
        public int Days { get; set; }
        public double Weight { get; set; }
        public int NoOfSows { get; set; }
        public int NoOfPigs { get; set; }
        public int Mixture { get; set; }
        public char Deviation { get; set; }
        public int DeviationDays { get; set; }
        public int DeviationPercent { get; set; }
        public double DistributionQuantityKg { get; set; }
        public double PercentOfMaxDailyQuantity { get; set; }
        public int PenDays { get; set; }
        public double Summation { get; set; }
        public double FixedQuantity { get; set; }
        public FEEDINGVALVE_STATUS ValveStatus { get; set; }
        public int FeedingValve_Id { get; set; }
        /// <summary>
        /// 0 when the pen is in no section, which makes it inactive.
        /// </summary>
        public int Section_Id { get; set; }
        public int Section_tID { get; set; }
        public int Group_ID { get; set; }
        public int Curve_ID { get; set; }
        public string MultiphaseMixture { get; set; }
        public int PrevGroupId { get; set; }

        public Hashtable SowHT
        {
            get { return sowHT; }
            set { sowHT = value; }
        }

        /// <summary>
        /// The pen's key among the pens of all PCs: PcId * 1000 + Id (pen 12 of PC 3 is 3012).
        /// </summary>
        public int getHashKeyForImportExportServer()
        {
            return PcId * 1000 + Id;
        }

        /// <summary>
        /// A copy with its own SowHT of copied sows.
        /// </summary>
        public Pen clone()
        {
            Pen outPen = (Pen)MemberwiseClone();
            outPen.sowHT = new Hashtable();
            foreach (DictionaryEntry entry in sowHT)
            {
                outPen.sowHT.Add(entry.Key, ((Sow)entry.Value).clone());
            }
            return outPen;
        }
    }
}
