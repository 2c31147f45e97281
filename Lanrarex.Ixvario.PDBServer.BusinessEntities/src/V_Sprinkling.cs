/*
 * Serializable entry with a From and To time, a percent byte and On, MinOff and MaxOff values;
 * each setter marks the object Changed and, while m_list is set, reports ItemChanged at the
 * entry's current index to its V_SprinklingList_Adv. SerializationHelper serializes and restores
 * the fields.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class V_Sprinkling : V_Changed, ISerializable
	{
		/// <summary>
		/// Until assigned, both times hold default(DateTime), that is DateTime.MinValue.
		/// </summary>
		private DateTime from;
		private DateTime to;
		private byte setPercent;
		private short on;
		private short minOff;
		private short maxOff;

		/// <summary>
		/// NonSerialized, so the owner list must be reattached after deserialization before setters
		/// notify it.
		/// </summary>
		[NonSerialized]
		public System.Collections.IList m_list;

		public DateTime From
		{
			get { return from; }
			set
			{
				from = value;
				Changed = true;
				if (m_list != null)
				{
					// The index comes from a linear IndexOf search on each set.
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public DateTime To
		{
			get { return to; }
			set
			{
				to = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		/// <summary>
		/// The byte type limits the stored value to 0 through 255.
		/// </summary>
		public byte SetPercent
		{
			get { return setPercent; }
			set
			{
				setPercent = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public short On
		{
			get { return on; }
			set
			{
				on = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public short MinOff
		{
			get { return minOff; }
			set
			{
				minOff = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public short MaxOff
		{
			get { return maxOff; }
			set
			{
				maxOff = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public V_Sprinkling()
		{
		}

		/// <summary>
		/// Calls storeCurrentValue before SerializationHelper fills the fields and
		/// restoreCurrentValue afterwards.
		/// </summary>
		public V_Sprinkling(SerializationInfo info, StreamingContext context)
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
		/// Casts m_list to V_SprinklingList_Adv, so any other IList there throws
		/// InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
			{
				((V_SprinklingList_Adv)m_list).InvokeOnListChanged(e);
			}
		}
	}
}
