using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A change to a pen: dead pigs, pigs moved to another pen (MovedToId on PC MovedToNodeId),
    /// or a sow (SowId). MovedFromNodeId is the PC of the pen PenId. TimeStamp is the time as
    /// text ("yyyy-MM-dd HH:mm:ss"), LogTime the same time.
    /// </summary>
    [Serializable]
    public class PenLog
    {
        public PenLog()
        {
            SowId = "";
        }

        public PenLog(int id, int penId, string sowId, int noOfDead, double avgWeightOfDead, int noOfMoved,
            double avgWeightOfMoved, int movedToId, int movedToNodeId, int movedFromNodeId, string timeStamp, DateTime logTime)
        {
            Id = id;
            PenId = penId;
            SowId = sowId;
            NoOfDead = noOfDead;
            AvgWeightOfDead = avgWeightOfDead;
            NoOfMoved = noOfMoved;
            AvgWeightOfMoved = avgWeightOfMoved;
            MovedToId = movedToId;
            MovedToNodeId = movedToNodeId;
            MovedFromNodeId = movedFromNodeId;
            TimeStamp = timeStamp;
            LogTime = logTime;
        }

        public int Id { get; set; }
        public int PenId { get; set; }
        public string SowId { get; set; }
        public int NoOfDead { get; set; }
        public double AvgWeightOfDead { get; set; }
        public int NoOfMoved { get; set; }
        public double AvgWeightOfMoved { get; set; }
        public int MovedToId { get; set; }
        public int MovedToNodeId { get; set; }
        public int MovedFromNodeId { get; set; }
        public string TimeStamp { get; set; }
        public DateTime LogTime { get; set; }
    }
}
