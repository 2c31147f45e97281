/*
 * Serializable record holding a last-retrieval timestamp for one farm id and pcId pair. The
 * parameterless constructor leaves both ids at 0 and the timestamp at DateTime.MinValue, and the
 * setters store values without checks.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Summary description for ProcessControllerRetrievalDate.
	/// </summary>
	[Serializable]
	public class ProcessControllerRetrievalDate
	{
		private int farmId;
		private int pcId;
		private DateTime lastRetrieval;
		
		public ProcessControllerRetrievalDate()
		{
		}

		public ProcessControllerRetrievalDate(int farmId, int pcId, DateTime lastRetrieval)
		{
			this.farmId = farmId;
			this.pcId = pcId;
			this.lastRetrieval = lastRetrieval;
		}

		public int FarmId
		{
			get 
			{
				return farmId;
			}
			set 
			{
				farmId = value;
			}
		}

		public int PcId
		{
			get 
			{
				return pcId;
			}
			set 
			{
				pcId = value;
			}
		}

		public DateTime LastRetrieval
		{
			get 
			{
				return lastRetrieval;
			}
			set 
			{
				lastRetrieval = value;
			}
		}
	}
}
