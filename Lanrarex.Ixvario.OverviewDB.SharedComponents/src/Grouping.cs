/*
 * Defines a named, inclusive range of group numbers and collects the Sections and Groups that
 * ProcessController routes into it. GroupingList sets m_list when the grouping is inserted and
 * clears it on removal. That back-reference lets InvokeListChanged raise the owning list's
 * ListChanged event.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Summary description for Grouping.
	/// </summary>
	[Serializable()]
	public class Grouping
	{
		private int id = -1;
		private string name = "";
		/// <summary>
		/// A Grouping made by the parameterless constructor, as GroupingList.AddNew does, covers
		/// only group number 0.
		/// </summary>
		private int startGroupNo = 0;
		private int endGroupNo = 0;
		private ArrayList sections = new ArrayList();
		private ArrayList groups = new ArrayList();
		/// <summary>
		/// Because this field is NonSerialized, it is null after deserialization until the grouping
		/// is inserted into a GroupingList again.
		/// </summary>
		[NonSerialized] public IList m_list = null;

		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public int StartGroupNo
		{
			get
			{
				return this.startGroupNo;
			}
			set
			{
				this.startGroupNo = value;
			}
		}
		public int EndGroupNo
		{
			get
			{
				return this.endGroupNo;
			}
			set
			{
				this.endGroupNo = value;
			}
		}
		public ArrayList Sections
		{
			get
			{
				return this.sections;
			}
		}
		public ArrayList Groups
		{
			get
			{
				return this.groups;
			}
		}

		public Grouping()
		{

		}
		public Grouping(string name, int startGroupNo, int endGroupNo)
		{
			this.name = name;
			this.startGroupNo = startGroupNo;
			this.endGroupNo = endGroupNo;
		}
		public Grouping(int id, string name, int startGroupNo, int endGroupNo)
		{
			this.id = id;
			this.name = name;
			this.startGroupNo = startGroupNo;
			this.endGroupNo = endGroupNo;
		}

		/// <summary>
		/// Does nothing when the grouping belongs to no list. The field is public, so if anything
		/// other than a GroupingList is assigned to it, the cast throws InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(System.ComponentModel.ListChangedEventArgs e)
		{
			if( this.m_list != null )
			{
				((GroupingList)this.m_list).InvokeOnListChanged(e);
			}
		}
	}
}
