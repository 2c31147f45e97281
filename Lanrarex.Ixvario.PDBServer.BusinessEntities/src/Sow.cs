using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A sow on a pen of a PC. Tid to RetDatoTid are the record's version fields.
    /// </summary>
    [Serializable]
    public class Sow
    {
        public Sow()
        {
        }

        public string SowId { get; set; }
        public int PenId { get; set; }
        public int PcId { get; set; }

        public int Tid { get; set; }
        public int NexttID { get; set; }
        public int PrevtID { get; set; }
        public int RecStatus { get; set; }
        public int OprAf { get; set; }
        public long OprDatoTid { get; set; }
        public int RetAf { get; set; }
        public long RetDatoTid { get; set; }

        public Sow clone()
        {
            return (Sow)MemberwiseClone();
        }
    }
}
