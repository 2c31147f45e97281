using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A delivered batch of a component. An instance also serves as the comparer that orders a
    /// silo's batches: by delivery date, oldest first, then by batch number.
    /// </summary>
    [Serializable]
    public class Batch : IComparer
    {
        private int batchNo;
        private DateTime deliveryDate;

        public Batch()
        {
        }

        public Batch(int batchNo, DateTime deliveryDate)
        {
            this.batchNo = batchNo;
            this.deliveryDate = deliveryDate;
        }

        public int BatchNo
        {
            get { return batchNo; }
            set { batchNo = value; }
        }

        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set { deliveryDate = value; }
        }

        public int Compare(object x, object y)
        {
            Batch a = (Batch)x;
            Batch b = (Batch)y;
            int result = a.DeliveryDate.CompareTo(b.DeliveryDate);
            return result != 0 ? result : a.BatchNo.CompareTo(b.BatchNo);
        }

        public Batch clone()
        {
            return new Batch(BatchNo, DeliveryDate);
        }
    }
}
