/*
 * Serializable per-component totals for kg, FEsv, FEdr and price, carrying the component's number
 * and name. There is no ordering or derived value; everything is stored as passed.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Used to transfer sum values for components for a period from server to client
	/// </summary>
	[Serializable]
	public class ResultComponentsSum
	{
		private int component;
		private double sumKg;
		private double sumFEsv;
		private double sumFEdr;
		private double sumPrice;
		private string compName;

		/// <summary>
		/// compName is the second argument, right after the component number, though it is assigned
		/// last; the four doubles follow in kg, FEsv, FEdr, price order, and a caller that swaps
		/// any two of them still compiles.
		/// </summary>
		public ResultComponentsSum(int component, string compName, double sumKg, double sumFEsv, double sumFEdr, double sumPrice)
		{
			this.component = component;
			this.sumKg = sumKg;
			this.sumFEsv = sumFEsv;
			this.sumFEdr = sumFEdr;
			this.sumPrice = sumPrice;
			this.compName = compName;
		}

		public string CompName
		{
			get 
			{
				return compName;
			}
			set 
			{
				compName = value;
			}
		}

		public int Component
		{
			get 
			{
				return component;
			}
			set 
			{
				component = value;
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
	}
}
