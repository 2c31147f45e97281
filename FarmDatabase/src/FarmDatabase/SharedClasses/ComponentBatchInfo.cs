/*
 * Serializable flat record for one delivered component batch: an integer batch number, delivery
 * date, supplier name, supplier batch number, an amount, and thirteen separate double values named
 * Ana_v_1 to Ana_v_13. Every field is set only through the single constructor or its matching
 * property, and no value is derived or checked.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	[Serializable]
	public class ComponentBatchInfo
	{
		private int batchno;
		private DateTime deliveryDate;
		private string supplierName;
		/// <summary>
		/// Held as a string, apart from the integer batchno, so the supplier's own batch identifier
		/// is stored exactly as given with no numeric conversion.
		/// </summary>
		private string supplierBatchNo;
		private double amount;
		/// <summary>
		/// The thirteen values are separate fields rather than an array, so each one needs its own
		/// constructor argument and property, and adding another means changing the constructor
		/// signature and every call that builds this type.
		/// </summary>
		private double ana_v_1;
		private double ana_v_2;
		private double ana_v_3;
		private double ana_v_4;
		private double ana_v_5;
		private double ana_v_6;
		private double ana_v_7;
		private double ana_v_8;
		private double ana_v_9;
		private double ana_v_10;
		private double ana_v_11;
		private double ana_v_12;
		private double ana_v_13;
		
		/// <summary>
		/// All arguments are positional and the last thirteen share the type double, so the
		/// compiler cannot catch two of them passed in the wrong order; each is stored in exactly
		/// the slot its position names.
		/// </summary>
		public ComponentBatchInfo(int batchno, DateTime deliveryDate, string supplierName, string supplierBatchNo, double amount, double ana_v_1, double ana_v_2, double ana_v_3, double ana_v_4, double ana_v_5, double ana_v_6, double ana_v_7, double ana_v_8, double ana_v_9, double ana_v_10, double ana_v_11, double ana_v_12, double ana_v_13)
		{
			this.batchno = batchno;
			this.deliveryDate = deliveryDate;
			this.supplierName = supplierName;
			this.supplierBatchNo = supplierBatchNo;
			this.amount = amount;
			this.ana_v_1 = ana_v_1;
			this.ana_v_2 = ana_v_2;
			this.ana_v_3 = ana_v_3;
			this.ana_v_4 = ana_v_4;
			this.ana_v_5 = ana_v_5;
			this.ana_v_6 = ana_v_6;
			this.ana_v_7 = ana_v_7;
			this.ana_v_8 = ana_v_8;
			this.ana_v_9 = ana_v_9;
			this.ana_v_10 = ana_v_10;
			this.ana_v_11 = ana_v_11;
			this.ana_v_12 = ana_v_12;
			this.ana_v_13 = ana_v_13;
		}

		public int Batchno
		{
			get 
			{
				return batchno;
			}
			set 
			{
				batchno = value;
			}
		}

		public DateTime DeliveryDate
		{
			get 
			{
				return deliveryDate;
			}
			set 
			{
				deliveryDate = value;
			}
		}

		public string SupplierName
		{
			get 
			{
				return supplierName;
			}
			set 
			{
				supplierName = value;
			}
		}

		public string SupplierBatchNo
		{
			get 
			{
				return supplierBatchNo;
			}
			set 
			{
				supplierBatchNo = value;
			}
		}

		public double Amount
		{
			get 
			{
				return amount;
			}
			set 
			{
				amount = value;
			}
		}

		public double Ana_v_1
		{
			get 
			{
				return ana_v_1;
			}
			set 
			{
				ana_v_1 = value;
			}
		}

		public double Ana_v_2
		{
			get 
			{
				return ana_v_2;
			}
			set 
			{
				ana_v_2 = value;
			}
		}

		public double Ana_v_3
		{
			get 
			{
				return ana_v_3;
			}
			set 
			{
				ana_v_3 = value;
			}
		}

		public double Ana_v_4
		{
			get 
			{
				return ana_v_4;
			}
			set 
			{
				ana_v_4 = value;
			}
		}

		public double Ana_v_5
		{
			get 
			{
				return ana_v_5;
			}
			set 
			{
				ana_v_5 = value;
			}
		}

		public double Ana_v_6
		{
			get 
			{
				return ana_v_6;
			}
			set 
			{
				ana_v_6 = value;
			}
		}

		public double Ana_v_7
		{
			get 
			{
				return ana_v_7;
			}
			set 
			{
				ana_v_7 = value;
			}
		}

		public double Ana_v_8
		{
			get 
			{
				return ana_v_8;
			}
			set 
			{
				ana_v_8 = value;
			}
		}

		public double Ana_v_9
		{
			get 
			{
				return ana_v_9;
			}
			set 
			{
				ana_v_9 = value;
			}
		}

		public double Ana_v_10
		{
			get 
			{
				return ana_v_10;
			}
			set 
			{
				ana_v_10 = value;
			}
		}

		public double Ana_v_11
		{
			get 
			{
				return ana_v_11;
			}
			set 
			{
				ana_v_11 = value;
			}
		}

		public double Ana_v_12
		{
			get 
			{
				return ana_v_12;
			}
			set 
			{
				ana_v_12 = value;
			}
		}

		public double Ana_v_13
		{
			get 
			{
				return ana_v_13;
			}
			set 
			{
				ana_v_13 = value;
			}
		}
	}
}
