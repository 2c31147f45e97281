namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds a batch in pipe containing a batch and adjoining amount.
    /// </summary>
    public class BatchInPipe
    {

        /// <summary>
        /// Not marked Serializable, unlike the other entities here.
        /// </summary>
        private Batch batch;
        /// <summary>
        /// Holds a Batch containing BatchConsistOf an description in a SQLite Batch-table.
        /// </summary>
        public Batch Batch
        {
            get
            {
                return batch ;
            }
            set
            {
                batch = value;
            }
        }

        private double amountInLiters;
        /// <summary>
        /// Holds amount, measured in liters, of the batch. The amount is adjoining to the 
		/// fraction of the batch which is a fraction of the unit is controling and that 
		/// fraction has its TankLevelPcId holding a SQLite Database PCId assigned to the unit.
        /// </summary>
        public double AmountInLiters
        {
            get
            {
                // An amount below 0 is rejected on both set and get. The error key says AmountInKg
                // even though the value is in liters.
                if( amountInLiters < 0)
                    throw new DataValidatingException("\nAmountInLiters property less than 0.","BatchInPipe_AmountInKg");
                return amountInLiters ;
            }
            set
            {
                if( value < 0)
                    throw new DataValidatingException("\nAmountInLiters set value less than 0. Value was " + value + ".","BatchInPipe_AmountInKg");
                amountInLiters = value;
            }
        }
		

		/// <summary>
		/// Default constructor.
		/// </summary>
		public BatchInPipe()
		{
		}


		/// <summary>
		/// Overloading constructor.
		/// </summary>
		/// <param name="inBatch">An instance of Batch.</param>
		/// <param name="inAmountInLiters">The amount in liters.</param>
		public BatchInPipe(Batch inBatch, double inAmountInLiters)
		{
			this.Batch = inBatch;
			this.AmountInLiters = inAmountInLiters;
		}


		/// <summary>
		/// Clones the batch in pipe and returns the new object
		/// </summary>
		/// <returns>A clone of this batch in pipe object.</returns>
		public BatchInPipe clone()
		{
			// This is a shallow clone: the copy shares the same Batch instance, and only the
			// amount is duplicated.
			return new BatchInPipe(this.Batch, this.AmountInLiters);
		}
	}
}
