/*
 * A bindable list of Grouping objects, built on CollectionBase, that accepts only Grouping values.
 * CollectionBase's hooks keep each Grouping's m_list pointing at the list that holds it. They also
 * turn each insert, removal, replacement and clear into a ListChanged event. Sorting, searching
 * and indexing throw NotSupportedException. Between BeginInit and its matching EndInit, per-item
 * events are held back, and one Reset is raised when the outermost EndInit brings the counter back
 * to zero.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Summary description for GroupingList.
	/// </summary>
	[Serializable()]
	public class GroupingList : CollectionBase, IBindingList, ISupportInitialize
	{
		/// <summary>
		/// Subscribers are not serialized, so a deserialized list has no subscribers.
		/// </summary>
		[NonSerialized]
		 private ListChangedEventHandler m_listChangedHandler = null;
		/// <summary>
		/// Counts nested BeginInit calls. Events are suppressed while it is above zero.
		/// </summary>
		private int m_initCounter = 0;
		
		public GroupingList()
		{
		}
		
		public void  Add(Grouping grouping)
		{
			this.List.Add(grouping);
		}
		
		public Grouping this[int index]
		{
			get
			{
				return (Grouping) this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}
		
		/// <summary>
		/// CollectionBase calls this before every insert and set, so the typed Add, the indexer and
		/// IList.Add all reject values that are not Grouping. The base call rejects null.
		/// </summary>
		protected override void  OnValidate(object value)
		{
			base.OnValidate(value);
			if (!(value is Grouping))
				throw new ArgumentException("Only Grouping objects can be added to the collection!");
		}
		
		#region IBindingList Members
		
		
		/// <summary>
		/// The new Grouping has id -1, an empty name and the range 0..0. OnInsertComplete raises
		/// ItemAdded unless a batch is open.
		/// </summary>
		public object AddNew()
		{
			Grouping grouping = new Grouping();
			this.Add(grouping);
			return grouping;
		}
		
		public bool AllowNew
		{
			get
			{
				return true;
			}
		}
		
		public bool AllowRemove
		{
			get
			{
				return true;
			}
		}
		
		public bool AllowEdit
		{
			get
			{
				return true;
			}
		}
		
		
		/// <summary>
		/// Reporting false for sorting and searching tells binding clients not to call the members
		/// below, all of which throw. Even reading IsSorted throws.
		/// </summary>
		public bool SupportsSorting
		{
			get
			{
				return false;
			}
		}
		
		public bool SupportsSearching
		{
			get
			{
				return false;
			}
		}
		
		public bool SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}
		
		public void  AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}
		
		public void  ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}
		
		public int Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}
		
		public void  RemoveSort()
		{
			throw new NotSupportedException();
		}
		
		public  void  RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}
		
		public PropertyDescriptor SortProperty
		{
			get
			{
				throw new NotSupportedException();
			}
		}
		
		public bool IsSorted
		{
			get
			{
				throw new NotSupportedException();
			}
		}
		
		public ListSortDirection SortDirection
		{
			get
			{
				throw new NotSupportedException();
			}
		}
		
		#endregion
		
		/// <summary>
		/// Every handler added is kept, and removing one detaches only that handler.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add
			{
				this.m_listChangedHandler += value;
			}
			remove
			{
				this.m_listChangedHandler -= value;
			}
		}
		
		/// <summary>
		/// Raises the event unconditionally. InvokeOnListChanged is the path that respects batch
		/// suppression.
		/// </summary>
		protected virtual void  OnListChanged(ListChangedEventArgs e)
		{
			if (this.m_listChangedHandler != null)
			{
				this.m_listChangedHandler(this, e);
			}
		}
		
		/// <summary>
		/// Clearing the back-reference stops a removed grouping's InvokeListChanged from reaching
		/// this list.
		/// </summary>
		protected override void  OnRemoveComplete(int index, object value)
		{
			((Grouping) value).m_list = null;
			
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}
		
		protected override void  OnInsertComplete(int index, object value)
		{
			((Grouping) value).m_list = this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}
		
		protected override void  OnClearComplete()
		{
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, - 1, - 1));
		}

		/// <summary>
		/// OnClear runs while the items are still in the list. That is why the back-references are
		/// cleared here and not in OnClearComplete.
		/// </summary>
		protected override void  OnClear()
		{
			foreach (Grouping grouping in this)
			{
				grouping.m_list = null;
			}
		}
		
		/// <summary>
		/// Setting the same instance at the same index raises no event and keeps its
		/// back-reference. Otherwise the old grouping is detached, the new one attached, and
		/// ItemChanged raised.
		/// </summary>
		protected override void  OnSetComplete(int index, object oldValue, object newValue)
		{
			if (oldValue == newValue)
				return ;
			
			((Grouping) oldValue).m_list = null;
			((Grouping) newValue).m_list = this;
			this.InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}
		
		#region ISupportInitialize Members
		public bool InBatchInitialization
		{
			get
			{
				return this.m_initCounter > 0;
			}
		}
		
		/// <summary>
		/// Calls nest, so two BeginInit calls need two EndInit calls before events resume.
		/// </summary>
		public void  BeginInit()
		{
			++ this.m_initCounter;
		}
		
		/// <summary>
		/// Does nothing if no batch is open. For example, BeginInit, BeginInit, Add, EndInit leaves
		/// the counter at 1 with no event, and the second EndInit brings it to 0 and raises one
		/// Reset.
		/// </summary>
		public void  EndInit()
		{
			if (this.m_initCounter > 0)
			{--this.m_initCounter;
				if (this.m_initCounter == 0)
					this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, - 1, - 1));
			}
		}
		
		
		#endregion
		
		
		/// <summary>
		/// Internal so that Grouping.InvokeListChanged can reach it. Events are dropped, not
		/// queued, while a batch is open.
		/// </summary>
		internal void  InvokeOnListChanged(ListChangedEventArgs e)
		{
			if (!this.InBatchInitialization)
				this.OnListChanged(e);
		}
	}
}
