/*
 * Serializable set of filter settings: a farm id, from/to bounds for group, section and pen ids, a
 * date range, lists of sow ids, component ids and component batch numbers, and two enum values for
 * how results are summed and over which interval. All values come in through one constructor or
 * the matching setters and are stored as given, so nothing here keeps a From bound at or below its
 * To bound.
 */
using System;
using System.Collections;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Used to transfer parameters from client to server when filter data
	/// </summary>

	[Serializable]
	public class FilterParameters
	{
		private int farmId;
		private int groupIdFrom;
		private int groupIdTo;
		private int sectionIdFrom;
		private int sectionIdTo;
		private int penIdFrom;
		private int penIdTo;
		/// <summary>
		/// The three ArrayLists are held by reference and may be null, because neither the
		/// constructor nor the setters swap a null for an empty list.
		/// </summary>
		private ArrayList sowIds;
		/// <summary>
		/// Plain DateTime values with no normalization of kind or time of day, so the caller
		/// decides whether the bounds carry a time component.
		/// </summary>
		private DateTime dateFrom;
		private DateTime dateTo;
		private ArrayList componentIds;
		private ArrayList componentBatchNos;
		private RESULT_SUM_BY resultSumBy;
		private RESULT_INTERVAL resultInterval;

		/// <summary>
		/// Fourteen parameters, several of them adjacent ints, are bound by position; passing
		/// groupIdTo where groupIdFrom belongs still compiles, and the swapped values are stored as
		/// passed.
		/// </summary>
		public FilterParameters(int farmId, int groupIdFrom, int groupIdTo, int sectionIdFrom, int sectionIdTo, int penIdFrom, int penIdTo, ArrayList sowIds, DateTime dateFrom, DateTime dateTo, ArrayList componentIds, ArrayList componentBatchNos, RESULT_SUM_BY resultSumBy, RESULT_INTERVAL resultInterval)
		{
			this.farmId = farmId;
			this.groupIdFrom = groupIdFrom;
			this.groupIdTo = groupIdTo;
			this.sectionIdFrom = sectionIdFrom;
			this.sectionIdTo = sectionIdTo;
			this.penIdFrom = penIdFrom;
			this.penIdTo = penIdTo;
			this.sowIds = sowIds;
			this.dateFrom = dateFrom;
			this.dateTo = dateTo;
			this.componentIds = componentIds;
			this.componentBatchNos = componentBatchNos;
			this.resultSumBy = resultSumBy;
			this.resultInterval = resultInterval;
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

		public int GroupIdFrom
		{
			get 
			{
				return groupIdFrom;
			}
			set 
			{
				groupIdFrom = value;
			}
		}

		public int GroupIdTo
		{
			get 
			{
				return groupIdTo;
			}
			set 
			{
				groupIdTo = value;
			}
		}

		public int SectionIdFrom
		{
			get 
			{
				return sectionIdFrom;
			}
			set 
			{
				sectionIdFrom = value;
			}
		}

		public int SectionIdTo
		{
			get 
			{
				return sectionIdTo;
			}
			set 
			{
				sectionIdTo = value;
			}
		}

		public int PenIdFrom
		{
			get 
			{
				return penIdFrom;
			}
			set 
			{
				penIdFrom = value;
			}
		}

		public int PenIdTo
		{
			get 
			{
				return penIdTo;
			}
			set 
			{
				penIdTo = value;
			}
		}

		public ArrayList SowIds
		{
			get 
			{
				return sowIds;
			}
			set 
			{
				sowIds = value;
			}
		}

		public DateTime DateFrom
		{
			get 
			{
				return dateFrom;
			}
			set 
			{
				dateFrom = value;
			}
		}

		public DateTime DateTo
		{
			get 
			{
				return dateTo;
			}
			set 
			{
				dateTo = value;
			}
		}

		public ArrayList ComponentIds
		{
			get 
			{
				return componentIds;
			}
			set 
			{
				componentIds = value;
			}
		}

		public ArrayList ComponentBatchNos
		{
			get 
			{
				return componentBatchNos;
			}
			set 
			{
				componentBatchNos = value;
			}
		}

		public RESULT_SUM_BY ResultSumBy
		{
			get 
			{
				return resultSumBy;
			}
			set 
			{
				resultSumBy = value;
			}
		}

		public RESULT_INTERVAL ResultInterval
		{
			get 
			{
				return resultInterval;
			}
			set 
			{
				resultInterval = value;
			}
		}
	}
}
