/*
 * Serializable holder pairing an integer number with a double value; the name field has no
 * constructor argument and stays null until it is assigned through AnaValueName.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	[Serializable]
	public class AnaValue
	{
		private int anaValueNo;
		private double val;
		private string anaValueName;

		public AnaValue(int anaValueNo, double val)
		{
			this.anaValueNo = anaValueNo;
			this.val = val;
		}

		public int AnaValueNo
		{
			get 
			{
				return anaValueNo;
			}
			set 
			{
				anaValueNo = value;
			}
		}

		public string AnaValueName
		{
			get 
			{
				return anaValueName;
			}
			set 
			{
				anaValueName = value;
			}
		}

		public double Val
		{
			get 
			{
				return val;
			}
			set 
			{
				val = value;
			}
		}
	}
}
