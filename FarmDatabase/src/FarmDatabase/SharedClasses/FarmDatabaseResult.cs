/*
 * Serializable container pairing an untyped ArrayList of result rows with four grand totals for
 * kg, FEsv, FEdr and price. The totals are stored as passed and are not computed from or checked
 * against the list.
 */
using System;
using System.Collections;

namespace FarmDatabase.SharedClasses
{
	[Serializable]
	public class FarmDatabaseResult
	{
		/// <summary>
		/// An ArrayList holds plain objects, so a reader must cast each element back to whatever
		/// type the producer put in.
		/// </summary>
		private ArrayList resultList;
		private double totalKg;
		private double totalFEsv;
		private double totalFEdr;
		private double totalPrice;

		public FarmDatabaseResult(ArrayList resultList, double totalKg, double totalFEsv, double totalFEdr, double totalPrice)
		{
			this.resultList = resultList;
			this.totalKg = totalKg;
			this.totalFEsv = totalFEsv;
			this.totalFEdr = totalFEdr;
			this.totalPrice = totalPrice;
		}

		public ArrayList ResultList
		{
			get 
			{
				return resultList;
			}
			set 
			{
				resultList = value;
			}
		}

		public double TotalKg
		{
			get 
			{
				return totalKg;
			}
			set 
			{
				totalKg = value;
			}
		}

		public double TotalFEsv
		{
			get 
			{
				return totalFEsv;
			}
			set 
			{
				totalFEsv = value;
			}
		}

		public double TotalFEdr
		{
			get 
			{
				return totalFEdr;
			}
			set 
			{
				totalFEdr = value;
			}
		}

		public double TotalPrice
		{
			get 
			{
				return totalPrice;
			}
			set 
			{
				totalPrice = value;
			}
		}
	}
}
