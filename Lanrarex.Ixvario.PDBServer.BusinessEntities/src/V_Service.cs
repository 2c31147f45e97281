/*
 * Serializable record of numeric readings and factors, a motor speed, a YES_NO flag, per-hour
 * amounts and three strings; every setter marks the object Changed. Unlike the other list-bound
 * entries, none of these setters raises a ListChanged event, so an owning list learns of edits
 * only if something calls InvokeListChanged. SerializationHelper handles both directions of
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class V_Service : V_Changed, ISerializable
	{
		private double temperature1;
		private double temperatureFactor1;
		private double temperature2;
		private double temperatureFactor2;
		private double humidity;
		private double humidityFactor;
		private int minimumMotorSpeed;
		private YES_NO freezeProtect;
		private double waterPerHour;
		private double foodPerHour;
        /// <summary>
        /// The strings start as empty text, so their getters return "" rather than null until a
        /// value is assigned.
        /// </summary>
        private String software = "";
        private String u5 = "";
        private String u10 = "";

        /// <summary>
        /// NonSerialized back-reference to the owning list; it is null after deserialization.
        /// </summary>
        [NonSerialized]
		public System.Collections.IList m_list;

		/// <summary>
		/// Setters here only store the value and set Changed; bound views are not notified of the
		/// edit.
		/// </summary>
		public double Temperature1
		{
			get { return temperature1; }
			set
			{
				temperature1 = value;
				Changed = true;
			}
		}

		public double TemperatureFactor1
		{
			get { return temperatureFactor1; }
			set
			{
				temperatureFactor1 = value;
                Changed = true;
			}
		}

		public double Temperature2
		{
			get { return temperature2; }
			set
			{
				temperature2 = value;
				Changed = true;
			}
		}

		public double TemperatureFactor2
		{
			get { return temperatureFactor2; }
			set
			{
				temperatureFactor2 = value;
				Changed = true;
			}
		}

		public double Humidity
		{
			get { return humidity; }
			set
			{
				humidity = value;
				Changed = true;
			}
		}

		public double HumidityFactor
		{
			get { return humidityFactor; }
			set
			{
				humidityFactor = value;
				Changed = true;
			}
		}

		public int MinimumMotorSpeed
		{
			get { return minimumMotorSpeed; }
			set
			{
				minimumMotorSpeed = value;
                Changed = true;
			}
		}

		public YES_NO FreezeProtect
		{
			get { return freezeProtect; }
			set
			{
				freezeProtect = value;
				Changed = true;
			}
		}

		public double WaterPerHour
		{
			get { return waterPerHour; }
			set
			{
				waterPerHour = value;
				Changed = true;
			}
		}

		public double FoodPerHour
		{
			get { return foodPerHour; }
			set
			{
				foodPerHour = value;
				Changed = true;
			}
		}


        public String Software
        {
            get { return software; }
            set
            {
                software = value;
                Changed = true;
            }
        }


        public String U5
        {
            get { return u5; }
            set
            {
                u5 = value;
                Changed = true;
            }
        }


        public String U10
        {
            get { return u10; }
            set
            {
                u10 = value;
                Changed = true;
            }
        }




		public V_Service()
		{
		}

		/// <summary>
		/// storeCurrentValue precedes the helper filling the fields and restoreCurrentValue follows
		/// it.
		/// </summary>
		public V_Service(SerializationInfo info, StreamingContext context)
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
		/// Only takes effect when m_list holds a V_ServiceList_Adv; any other IList type makes the
		/// cast throw InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
			{
				((V_ServiceList_Adv)m_list).InvokeOnListChanged(e);
			}
		}
	}
}
