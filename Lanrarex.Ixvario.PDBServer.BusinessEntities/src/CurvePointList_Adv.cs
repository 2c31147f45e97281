/*
 * Keeps CurvePoint objects in a CollectionBase and offers them to data binding as an IBindingList,
 * reporting inserts, removals, replacements and clears through ListChanged. The insert, remove and
 * set completion hooks first point the affected item's m_list at this list or clear it, then send
 * their event through InvokeOnListChanged; OnClear clears m_list for the items a Clear is about to
 * remove. BeginInit and EndInit bracket bulk loading: while the nesting counter is above zero
 * those events are dropped, and the outermost EndInit raises a single Reset instead. IBindingList
 * sorting and searching throw, while sort() orders the points in place with CurvePointIComparer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Microsoft.VisualBasic;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Summary of list of CurvePoints.
    /// </summary>
    [Serializable]
    public class CurvePointList_Adv : CollectionBase, IBindingList, IList, ICollection, IEnumerable, ISupportInitialize
    {
        /// <summary>
        /// Depth of nested BeginInit calls; any value above zero silences the events sent through
        /// InvokeOnListChanged.
        /// </summary>
        private int m_initCounter;
        /// <summary>
        /// Not serialized, so a deserialized list starts with no subscribers, a case the null check
        /// in OnListChanged covers.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;


        public CurvePointList_Adv()
        {
        }

        /// <summary>
        /// Goes through List rather than InnerList so OnValidate and OnInsertComplete run for the
        /// new point.
        /// </summary>
        public void Add(CurvePoint curvePoint)
        {
            List.Add(curvePoint);
        }

        /// <summary>
        /// The setter also goes through List, so OnValidate rejects non-CurvePoint values and
        /// OnSetComplete rebinds m_list; the getter's cast relies on OnValidate having admitted
        /// only CurvePoint instances.
        /// </summary>
        public CurvePoint this[int index]
        {
            get { return (CurvePoint)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// CollectionBase calls this before every insert and set; the base call throws
        /// ArgumentNullException for null, so only non-null CurvePoint instances get stored.
        /// </summary>
        protected override void OnValidate(Object value)
        {
            base.OnValidate(value);
            if (!(value is CurvePoint))
            {
                throw new ArgumentException("Only CurvePoint objects can be added to the collection!");
            }
        }

        /// <summary>
        /// Creates a default CurvePoint and routes it through Add, so validation and
        /// OnInsertComplete run and a bound view gets ItemAdded before the point is handed back for
        /// editing.
        /// </summary>
        public object AddNew()
        {
            CurvePoint temp = new CurvePoint();
            Add(temp);
            return temp;
        }

        public bool AllowNew
        {
            get { return true; }
        }
        public bool AllowRemove
        {
            get { return true; }
        }
        public bool AllowEdit
        {
            get { return true; }
        }

        /// <summary>
        /// False tells binding clients not to call ApplySort, Find or the sort properties below,
        /// all of which throw NotSupportedException.
        /// </summary>
        public bool SupportsSorting
        {
            get { return false; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsSorted
        {
            get { throw new NotSupportedException(); }
        }

        public ListSortDirection SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Every handler added is kept, and removing one detaches only that handler; each
        /// bound view gets its own notifications.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                m_listChangedHandler += value;
            }
            remove
            {
                m_listChangedHandler -= value;
            }
        }

        /// <summary>
        /// With no subscribers the delegate is null and nothing is raised; the batch counter is not
        /// checked here, so hooks that must respect BeginInit call InvokeOnListChanged instead.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (m_listChangedHandler != null)
            {
                m_listChangedHandler(this, e);
            }
        }

        /// <summary>
        /// Runs after the point has left the inner list; its back-reference is cleared before
        /// ItemDeleted is reported at the index it occupied.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            ((CurvePoint)value).m_list = null;

            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        /// <summary>
        /// The point is attached to this list after it is stored, then ItemAdded is reported at its
        /// insertion index.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            ((CurvePoint)value).m_list = this;

            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// CollectionBase.Clear does not call OnRemoveComplete, so a single Reset with index -1
        /// tells bound views to reload everything.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Runs before the items are removed, while enumeration still sees them, so every point
        /// still in the list loses its back-reference.
        /// </summary>
        protected override void OnClear()
        {
            foreach (CurvePoint item in this)
            {
                item.m_list = null;
            }

            return;
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            // == on object compares references; assigning the same instance again raises no
            // ItemChanged and leaves its m_list as it was.
            if (oldValue == newValue)
            {
                return;
            }

            ((CurvePoint)oldValue).m_list = null;
            ((CurvePoint)newValue).m_list = this;

            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        public bool InBatchInitialization
        {
            get { return m_initCounter > 0; }
        }

        /// <summary>
        /// Calls may nest; events resume only after a matching EndInit for each call.
        /// </summary>
        public void BeginInit()
        {
            ++m_initCounter;
        }

        /// <summary>
        /// Example: BeginInit, BeginInit, EndInit leaves the counter at 1 with events still
        /// silenced; the next EndInit brings it to 0 and raises one Reset. An EndInit at 0 does
        /// nothing, so the counter never goes negative.
        /// </summary>
        public void EndInit()
        {
            if (m_initCounter > 0)
            {
                --m_initCounter;

                if (m_initCounter == 0)
                {
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
                }
            }
        }

        /// <summary>
        /// Internal, so code elsewhere in the assembly can raise events through the same batch
        /// check the hooks use.
        /// </summary>
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            if (!this.InBatchInitialization)
            {
                OnListChanged(e);
            }
        }

        /// <summary>
        /// Sorts the inner ArrayList directly, skipping the List hooks, so no ListChanged event
        /// tells bound views about the new order.
        /// </summary>
        public void sort()
        {
            try
            {
                this.InnerList.Sort(new CurvePointIComparer());
            }
            catch (Exception exc)
            {
                // A failing comparison is written to the console and not rethrown, so the caller
                // gets no signal that the sort stopped.
                Console.WriteLine(exc.ToString());
            }
        }
    }

}
