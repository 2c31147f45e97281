/*
 * Records one run of an event: whether it succeeded or failed, the farms involved as a single
 * string, and the time it ran. The constructor sets all three, and each can be changed later.
 * Nothing here parses or checks the farm id string.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	[Serializable()]
	public class FarmOverviewEvent
    {
		private EVENT_TYPE eventType;
		private string farmIds;
		private DateTime executeTime;

		public FarmOverviewEvent(EVENT_TYPE eventType, string farmIds, DateTime executeTime)
		{
			this.eventType = eventType;
			this.farmIds = farmIds;
			this.executeTime = executeTime;
		}

		public EVENT_TYPE EventType
		{
			get
			{
				return eventType;
			}
			set
			{
				eventType = value;
			}
		}
		
		public string FarmIds
		{
			get
			{
				return farmIds;
			}
			set
			{
				farmIds = value;
			}
		}
		
		public DateTime ExecuteTime
		{
			get
			{
				return executeTime;
			}
			set
			{
				executeTime = value;
			}
		}
    }
}
