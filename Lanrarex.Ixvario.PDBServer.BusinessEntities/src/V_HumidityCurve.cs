/*
 * Serializable entry with a Day and a Target value; each setter marks the object Changed and,
 * while m_list is set, reports ItemChanged at the entry's current position to the owning list.
 * Serialization runs through SerializationHelper in both directions.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class V_HumidityCurve : V_Changed, ISerializable
	{
		private short day;
		private byte target;

		/// <summary>
		/// NonSerialized, so a deserialized entry notifies no list until m_list is assigned again.
		/// </summary>
		[NonSerialized]
		public System.Collections.IList m_list;

		public short Day
		{
			get { return day; }
			set
			{
				day = value;
				Changed = true;
				if (m_list != null)
				{
					// IndexOf is a linear search of the owning list, so each set costs time
					// proportional to the list length.
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public byte Target
		{
			get { return target; }
			set
			{
				target = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public V_HumidityCurve()
		{
		}

		public V_HumidityCurve(SerializationInfo info, StreamingContext context)
		{
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// m_list must hold a V_HumidityCurveList_Adv; any other IList makes this cast throw
		/// InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
			{
				((V_HumidityCurveList_Adv)m_list).InvokeOnListChanged(e);
			}
		}
	}
}
