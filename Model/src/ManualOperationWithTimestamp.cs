/*
 * Keeps a ManualOperation together with the local time it was last assigned. The constructor and
 * the ManualOperation setter both stamp DateTime.Now, and LastModified can also be overwritten on
 * its own.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Model
{
	public class ManualOperationWithTimestamp
	{
		public ManualOperationWithTimestamp(ManualOperation manualOperation)
		{
			this.manualOperation = manualOperation;
			this.lastModified = DateTime.Now;

		}//end ManualOperationWithTimestamp()

		public DateTime LastModified
		{
			get
			{
				return this.lastModified;
			}
			set
			{
				this.lastModified = value;
			}
		}

		public ManualOperation ManualOperation
		{
			get
			{
				// Locks on the instance so that each read of the operation is not interleaved with
				// a write and its timestamp.
				lock(this)
				{
					return manualOperation;
				}
			}
			set
			{
				lock(this)
				{
					manualOperation = value;
					lastModified = DateTime.Now;
				}
			}
		}

		private DateTime lastModified;
		private ManualOperation manualOperation;

	}
}
