/*
 * A type-checked CollectionBase of T that adds IBindingList change notification. CollectionBase's
 * insert, remove, set and clear hooks write each item's m_list field by reflection, to this list
 * on entry and null on exit, and raise ListChanged. BeginInit and EndInit nest a counter that
 * silences those events, and the outermost EndInit raises one Reset instead. Sorting, searching
 * and indexing are declared but throw NotSupportedException, and the bottom of the file closes the
 * generic over concrete entity types.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Bindable list of T items, as SiloList_Adv: it keeps each member's m_list back-reference in
    /// step with membership, so an item edit raises ItemChanged through this list.
    /// </summary>
    [Serializable]
    public class EntityList_Adv<T> : CollectionBase, IBindingList, ISupportInitialize where T : new()
    {
        /// <summary>
        /// Static, so it is looked up once for each closed type T. It finds an instance field named
        /// m_list of any visibility. If T has no such field this is null, and the first insert
        /// throws.
        /// </summary>
        private static readonly FieldInfo listField = typeof(T).GetField("m_list", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        /// <summary>
        /// Nesting depth of BeginInit calls; 0 means not in a batch.
        /// </summary>
        private int m_initCounter;
        /// <summary>
        /// Subscribers are not serialized with the list. After deserialization this is null until
        /// someone subscribes again, and OnListChanged checks for that.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler m_listChangedHandler;

        public void Add(T item)
        {
            List.Add(item);
        }

        public T this[int index]
        {
            get { return (T)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// CollectionBase calls this before every insert, set and remove. The base throws
        /// ArgumentNullException for null, and the type test also admits subclasses of T. For
        /// example, adding a string to a V_SprinklingList_Adv throws ArgumentException.
        /// </summary>
        protected override void OnValidate(Object value)
        {
            base.OnValidate(value);
            if (!(value is T))
            {
                throw new ArgumentException("Only " + typeof(T).Name + " objects can be added to the collection!");
            }
        }

        /// <summary>
        /// Built with the new() constraint and added through Add, so the item is linked and
        /// ItemAdded is raised unless a batch is open.
        /// </summary>
        public object AddNew()
        {
            T newItem = new T();
            Add(newItem);
            return newItem;
        }

        public bool AllowNew { get { return true; } }
        public bool AllowRemove { get { return true; } }
        public bool AllowEdit { get { return true; } }
        public bool SupportsSorting { get { return false; } }
        public bool SupportsSearching { get { return false; } }
        public bool SupportsChangeNotification { get { return true; } }

        public void AddIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
        public void RemoveSort() { throw new NotSupportedException(); }
        public void RemoveIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        public PropertyDescriptor SortProperty { get { throw new NotSupportedException(); } }
        public bool IsSorted { get { throw new NotSupportedException(); } }
        public ListSortDirection SortDirection { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Every handler added is kept until it is removed, as in the other _Adv lists.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { m_listChangedHandler += value; }
            remove { m_listChangedHandler -= value; }
        }

        /// <summary>
        /// Raises the event without checking the batch state; EndInit relies on that to send its
        /// Reset. Routine changes go through InvokeOnListChanged instead.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (m_listChangedHandler != null)
            {
                m_listChangedHandler(this, e);
            }
        }

        private void link(object item, IList list)
        {
            listField.SetValue(item, list);
        }

        /// <summary>
        /// Runs after the item has left the list; index is the position it held.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            link(value, null);
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            link(value, this);
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Both indices are -1 because a reset names no item.
        /// </summary>
        protected override void OnClearComplete()
        {
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Runs before CollectionBase drops the items, so enumerating this list still sees them.
        /// OnClearComplete no longer can, so the links are cleared here.
        /// </summary>
        protected override void OnClear()
        {
            foreach (object item in this)
            {
                link(item, null);
            }
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            // Assigning the same reference to its own slot keeps its link and raises no event.
            if (oldValue == newValue)
            {
                return;
            }
            // The replaced item is unlinked first, then the new one is linked to this list.
            link(oldValue, null);
            link(newValue, this);
            InvokeOnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        public bool InBatchInitialization
        {
            get { return m_initCounter > 0; }
        }

        public void BeginInit()
        {
            ++m_initCounter;
        }

        /// <summary>
        /// An EndInit without a matching BeginInit is ignored, so the counter never goes below 0.
        /// For example: Begin, Begin, End leaves 1 and raises nothing; the next End reaches 0 and
        /// raises one Reset.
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
        /// Events raised during a batch are dropped, not queued; the closing Reset stands in for
        /// them.
        /// </summary>
        internal void InvokeOnListChanged(ListChangedEventArgs e)
        {
            if (!this.InBatchInitialization)
            {
                OnListChanged(e);
            }
        }
    }

    /// <summary>
    /// SerializableAttribute is not inherited, so each concrete list repeats it.
    /// </summary>
    [Serializable] public class V_SprinklingList_Adv : EntityList_Adv<V_Sprinkling> { }
    [Serializable] public class V_MinimumVentList_Adv : EntityList_Adv<V_MinimumVent> { }
    [Serializable] public class V_ServiceList_Adv : EntityList_Adv<V_Service> { }
    [Serializable] public class V_HumidityCurveList_Adv : EntityList_Adv<V_HumidityCurve> { }
    [Serializable] public class DF_SectionSiloList_Adv : EntityList_Adv<DF_SectionSilo> { }
    [Serializable] public class BatchConsistOfList_Adv : EntityList_Adv<BatchConsistOf> { }
    [Serializable] public class ContentBatchList_Adv : EntityList_Adv<ContentBatch> { }
    [Serializable] public class MixesConsistOfList_Adv : EntityList_Adv<MixesConsistOf> { }
}
