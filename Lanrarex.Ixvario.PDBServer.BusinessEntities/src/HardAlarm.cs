using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// An alarm from the PC's equipment. Its description names the alarm text; String1 carries
    /// the text of an UNKNOWN_HARD_ALARM.
    /// </summary>
    [Serializable]
    public class HardAlarm
    {
        public HardAlarm()
        {
            String1 = "";
        }

        public int Id { get; set; }
        public HARD_ALARM_DESCRIPTION AlarmDescription { get; set; }
        public HARD_ALARM_STATUS AlarmStatus { get; set; }
        public DateTime ActualTime { get; set; }
        public string String1 { get; set; }
    }
}
