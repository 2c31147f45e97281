/*
 * Serializable entry with Day, On, Off, PercentOfVentilation and Max values; each setter marks the
 * object Changed and, while m_list is set, tells the owning V_MinimumVentList_Adv that the entry
 * changed at its current index. SerializationHelper writes and reads the fields.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class V_MinimumVent : V_Changed, ISerializable
	{
		/// <summary>
		/// Day starts at 1 rather than 0 in new instances.
		/// </summary>
		private short day = 1;
		private short on;
		private short off;
		private byte percentOfVentilation;
		private byte max;

		/// <summary>
		/// NonSerialized, so a deserialized entry has no owner list and its setters raise nothing
		/// until m_list is set.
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
					// IndexOf searches the owning list linearly; the position is looked up on
					// every set.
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

		public short Off
		{
			get { return off; }
			set
			{
				off = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public byte PercentOfVentilation
		{
			get { return percentOfVentilation; }
			set
			{
				percentOfVentilation = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public byte Max
		{
			get { return max; }
			set
			{
				max = value;
				Changed = true;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,
						m_list.IndexOf(this)));
				}
			}
		}

		public V_MinimumVent()
		{
		}

		/// <summary>
		/// storeCurrentValue runs before SerializationHelper fills the fields and
		/// restoreCurrentValue after, keeping the base-class calls around the field restore.
		/// </summary>
		public V_MinimumVent(SerializationInfo info, StreamingContext context)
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
		/// The cast requires m_list to be a V_MinimumVentList_Adv; another IList type throws
		/// InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
			{
				((V_MinimumVentList_Adv)m_list).InvokeOnListChanged(e);
			}
		}
	}
}
