using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Super class used for fields common in all tables in IXVARIO; id and reg_date
	/// </summary>

	[Serializable]
	public class Super
	{
		/// <summary>
		/// Starts at -1 so that an object not yet stored can be told apart. RegDate defaults to
		/// DateTime.MinValue.
		/// </summary>
		protected int id = -1;
		protected DateTime regDate;
	
		public Super()
		{
		}

		/// <summary>
		/// Subclasses that do not call this constructor set id and regDate directly.
		/// </summary>
		public Super(int id, DateTime regDate)
		{
			this.id = id;
			this.regDate = regDate;
		}

		public int Id
		{
			get 
			{
				return id;
			}
			set 
			{
				id = value;
			}
		}

		public DateTime RegDate
		{
			get 
			{
				return regDate;
			}
			set 
			{
				regDate = value;
			}
		}
	}
}
