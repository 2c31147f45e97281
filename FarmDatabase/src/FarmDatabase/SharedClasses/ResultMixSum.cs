/*
 * Serializable per-mix totals for kg, FEsv, FEdr and price, plus four matching Procent fields. The
 * constructor fills only the totals, so the Procent values stay 0 until set through their
 * properties, and nothing here computes them from the totals. Instances sort by mix id alone.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Used to transfer sum values for mixes for a period from server to client
	/// </summary>
	[Serializable]
	public class ResultMixSum : IComparable
	{
		private int mixid;
		private double sumKg;
		private double sumFEsv;
		private double sumFEdr;
		private double sumPrice;
		private double procentSumKg;
		private double procentSumFEsv;
		private double procentSumFEdr;
		private double procentSumPrice;
		private string mixName;

		/// <summary>
		/// mixName is the second argument but is assigned last; the four doubles follow in kg,
		/// FEsv, FEdr, price order and are bound by position only.
		/// </summary>
		public ResultMixSum( int mixid, string mixName, double sumKg, double sumFEsv, double sumFEdr, double sumPrice)
		{
			this.mixid = mixid;
			this.sumKg = sumKg;
			this.sumFEsv = sumFEsv;
			this.sumFEdr = sumFEdr;
			this.sumPrice = sumPrice;
			this.mixName = mixName;
		}

		public string MixName
		{
			get 
			{
				return mixName;
			}
			set 
			{
				mixName = value;
			}
		}

		public int Mixid
		{
			get 
			{
				return mixid;
			}
			set 
			{
				mixid = value;
			}
		}

		public double SumKg
		{
			get 
			{
				return sumKg;
			}
			set 
			{
				sumKg = value;
			}
		}

		public double SumFEsv 
		{
			get 
			{
				return sumFEsv;
			}
			set 
			{
				sumFEsv = value;
			}
		}

		public double SumFEdr	
		{
			get 
			{
				return sumFEdr;
			}
			set 
			{
				sumFEdr = value;
			}
		}

		public double SumPrice	
		{
			get 
			{
				return sumPrice;
			}
			set 
			{
				sumPrice = value;
			}
		}

		public double ProcentSumKg
		{
			get 
			{
				return procentSumKg;
			}
			
			set 
			{
				procentSumKg = value;
			}
		}

		public double ProcentSumFEsv 
		{
			get 
			{
				return procentSumFEsv;
			}
			
			set 
			{
				procentSumFEsv = value;
			}
		}

		public double ProcentSumFEdr	
		{
			get 
			{
				return procentSumFEdr;
			}
			
			set 
			{
				procentSumFEdr = value;
			}
		}

		public double ProcentSumPrice	
		{
			get 
			{
				return procentSumPrice;
			}
			
			set 
			{
				procentSumPrice = value;
			}
		}

		public int CompareTo(Object obj)
		{
			// obj is cast once for each test, so another type throws InvalidCastException on the
			// first one; equal ids return 0 whatever the sums, e.g. two entries with mixid 4
			// compare as equal.
			if (this.mixid > ((ResultMixSum) obj).Mixid)
				return 1;
			else if (this.mixid < ((ResultMixSum) obj).Mixid)
				return -1;
			else
				return 0;
		}
	}
}
