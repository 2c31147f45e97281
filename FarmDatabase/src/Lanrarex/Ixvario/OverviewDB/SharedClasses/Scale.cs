/*
 * Describes one scale under a pcId: its scaleId and name, plus the id inherited from Super. The
 * numeric fields start at -1 until set. The constructor does not assign the inherited regDate.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
    [Serializable]
    public class Scale:Super
    {
        private int pcId = -1;

        public int PcId
        {
            get { return pcId; }
            set { pcId = value; }
        }

        private int scaleId = -1;

        public int ScaleId
        {
            get { return scaleId; }
            set { scaleId = value; }
        }
        private string name = "";

        public string Name
        {
            get { return name; }
            set { name = value; }
        }



        public Scale() { }

        public Scale(int id, int pcId, int scaleId, string name) : base()
        {
            this.id = id;
            this.pcId = pcId;
            this.scaleId = scaleId;
            this.name = name;
        }

    }
}
