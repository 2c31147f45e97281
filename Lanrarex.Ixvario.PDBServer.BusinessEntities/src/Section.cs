using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A section of pens (PensHT, Pen by id) with its feed sums; SummationUnit is the unit the
    /// pens' Summation is counted in.
    /// </summary>
    [Serializable]
    public class Section
    {
        private Hashtable pensHT = new Hashtable();

        public int Id { get; set; }
        public string Name { get; set; }
        public int SummationUnit { get; set; }
        public double SumAmount { get; set; }
        public double SumDrymatter { get; set; }
        public double SumEnergy1 { get; set; }
        public double SumEnergy2 { get; set; }
        public double SumRawProtein { get; set; }
        public double SumPhosphorus { get; set; }
        public double SumCost { get; set; }
        public double SumWater { get; set; }
        public double DailyWater { get; set; }

        public Hashtable PensHT
        {
            get { return pensHT; }
            set { pensHT = value; }
        }
    }
}
