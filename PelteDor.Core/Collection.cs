using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

namespace PelteDor.Core{
	/// <summary>
	/// Base typed list implementation.
	/// </summary>
	/// <typeparam name="T">The type of object the list will hold.</typeparam>
	[Serializable()]
	public class Collection<T>	:	CollectionBase, ICloneable, IBindingList, ICancelAddNew
	{
		#region Member Variables
		//For Indexes
		private Hashtable m_IndexedProperties = new Hashtable();

		//Removed Items
		private Hashtable m_RemovedItems = new Hashtable();

		//Pending Transaction Items
		private Hashtable m_PendingTransactionItems = new Hashtable();

		private PropertyDescriptor m_SortProperty = null;
		private ListSortDirection m_SortDirection = ListSortDirection.Ascending;
        private bool m_EnableListChangedEvent = true;

		#endregion

		#region Index Class
		//Hidden class for holding properties for indexing
		private class IndexedProperty
		{
			private Hashtable m_Indexes = new Hashtable();
			private Hashtable m_Duplicates = new Hashtable();
            
            public IndexedProperty()
			{}

			public Hashtable Indexes
			{
				get{return m_Indexes;}
				set{m_Indexes = value;}
			}

			public Hashtable Duplicates
			{
				get{return m_Duplicates;}
				set{m_Duplicates = value;}
			}
		}
		#endregion

		#region IBindingList members

        public event ListChangedEventHandler ListChanged;

		private void AssignEvents(T item)
		{
			// Checks the declared T, not the item's runtime type, so items are hooked only when T
			// itself implements INotifyPropertyChanged.
			Type it = typeof(T).GetInterface("INotifyPropertyChanged");
			if(it != null)
				it.GetEvent("PropertyChanged").AddEventHandler(item, new PropertyChangedEventHandler(item_PropertyChanged));
		}

		private void RemoveEvents(T item)
		{
			Type it = typeof(T).GetInterface("INotifyPropertyChanged");
			if(it != null)
				it.GetEvent("PropertyChanged").RemoveEventHandler(item, new PropertyChangedEventHandler(item_PropertyChanged));
		}

		private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			FireListChanged(ListChangedType.ItemChanged, List.IndexOf((T)sender));
		}

		private void FireListChanged(ListChangedType changeType, int index)
		{
			// Events raised while suspended are dropped, not queued.
			if(ListChanged != null && m_EnableListChangedEvent)
				ListChanged(this, new ListChangedEventArgs(changeType, index));
		}

        public void SuspendListChangeEvent()
        {
            m_EnableListChangedEvent = false;
        }

        public void ResumeListChangeEvent()
        {
            m_EnableListChangedEvent = true;
        }

		#endregion
	
		#region Strong Typed Function Overloads
		public T this[int index]
		{
			get{return (T)List[index];}
			set{List[index] = value;}
		}

		public int Add(T item)
		{
			return List.Add(item);
		}
		public bool Contains(T item)
		{
			return List.Contains(item);
		}
		public int IndexOf(T value)
		{
			return List.IndexOf(value);
		}
		public void Insert(int index, T item)
		{
			List.Insert(index, item);
		}
		public void Remove(T item)
		{
			List.Remove(item);
		}

		/// <summary>
		/// Gets the last object in the list if any are present.
		/// </summary>
		/// <returns></returns>
		public T GetLast()
		{
			// An empty list returns default(T).
			if(this.Count > 0)
				return this[this.Count -1];

			return default(T);
		}

		/// <summary>
		/// Adds an item to the collection and returns that same T object.
		/// This function is intended to make adding items easier if you
		/// need that T object afterwards.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public T AddReturnT(T item)
		{
			int index = this.Add(item);
			if(index > -1)
				return item;

			return default(T);
		}

		/// <summary>
		/// Remove a collection's contents from the collection.
		/// </summary>
		/// <param name="items"></param>
		public void Remove(Collection<T> items)
		{
			foreach(T item in items)
				this.Remove(item);
		}

		public void ClearItems()
		{
			// Removes rows one at a time from the end, so each removal runs OnRemoveComplete and
			// is recorded, and remaining positions never shift mid-loop; listeners then get one
			// Reset.
			for(int i = List.Count-1; i >= 0; i--)
				List.RemoveAt(i);
			FireListChanged(ListChangedType.Reset, -1);
		}
		#endregion

		#region Sorting Overloads
		/// <summary>
		/// Sorts the inner list directly, so no insert or remove hooks run and no ListChanged is
		/// raised; the indexes are built again for the new positions.
		/// </summary>
		public void Sort(IComparer comparer)
		{
			base.InnerList.Sort(comparer);
			RebuildIndexes();
		}
		#endregion

		#region Adding and Removing Transactions
		/// <summary>
		/// Marks the list as open to add an object
		/// </summary>
		public object AddNew()
		{
			//begin transaction
			try
			{
				// Events are held back during the add, so listeners see ItemAdded only when EndNew
				// commits the row.
				SuspendListChangeEvent();
				T item = this[List.Add(Activator.CreateInstance<T>())];
				ResumeListChangeEvent();
				// Pending rows are keyed by their list position; CancelNew and EndNew ignore any
				// index not recorded here.
				m_PendingTransactionItems.Add(this.IndexOf(item), item);
				return item;
			}
			catch(Exception ex)
			{
				ResumeListChangeEvent();
				throw ex;
			}
		}

		void ICancelAddNew.CancelNew(int index)
		{
			if(m_PendingTransactionItems.Contains(index))
            {
				m_PendingTransactionItems.Remove(index);
                // Listeners see neither the add nor this removal, but OnRemoveComplete still
                // records the row in RemovedItems.
                SuspendListChangeEvent();
				List.RemoveAt(index);
                ResumeListChangeEvent();
            }
        }
		void ICancelAddNew.EndNew(int index)
		{
		    if(m_PendingTransactionItems.Contains(index))
		    {
				m_PendingTransactionItems.Remove(index);
				FireListChanged(ListChangedType.ItemAdded, index);
			}
		}
		#endregion

		public void Append(Collection<T> col)
		{
			if(col == null) return;

			foreach(T item in col)
			{
				// Items already present, by Equals, are skipped.
				if(!this.List.Contains(item))
				{
					this.Add(item);
				}
			}

		}
		
		public T GetRemovedItem(int index)
		{
			return (T)m_RemovedItems[index];
		}

		[XmlIgnore()]
		public Hashtable RemovedItems
		{
			get{return m_RemovedItems;}
		}

		#region Copy and Clone Functions
		public object Clone(bool shallowCopy)
		{
			Collection<T> newCol = new Collection<T>();
			this.Copy(newCol, shallowCopy);
			return newCol;
		}

		public object Clone()
		{
			return this.Clone(false);
		}

		public object CloneShallow()
		{
			return this.Clone(true);
		}
		
		public void Copy(Collection<T> copyTo, bool shallowCopy)
		{
			// Clear must run before the index definitions are copied, because clearing discards
			// them.
			copyTo.Clear();

			foreach(PropertyDescriptor prop in m_IndexedProperties.Keys)
				copyTo.AddIndex(prop);

			Type type;
			T newObj;
			foreach(T obj in this.List)
			{
				try
				{
					type = obj.GetType();
					//copy each object in the list
					newObj = (T)type.InvokeMember((shallowCopy)?"CloneShallow":"Clone", 
												BindingFlags.InvokeMethod, null, obj, null);	
					copyTo.List.Add(newObj);
				}
				catch(Exception ex)
				{
					throw new Exception("Copying of a specific item failed." , ex);
				}
			}

			copyTo.FireListChanged(ListChangedType.Reset, -1);
		}

		public void Copy(Collection<T> copyTo)
		{
			this.Copy(copyTo, false);
		}
		#endregion

		/// <summary>
		/// Subscribes each incoming item to PropertyChanged before it is stored, so edits to a row
		/// raise ItemChanged at its position.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			AssignEvents((T)value);
		}

		/// <summary>
		/// Removed rows are unsubscribed, so they no longer raise ItemChanged here.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			RemoveEvents((T)value);
		}

		protected override void OnClear()
		{
			foreach(T item in List)
				RemoveEvents(item);
		}

		/// <summary>
		/// A replaced row is unsubscribed and its replacement subscribed, indexed and reported.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			RemoveEvents((T)oldValue);
			AssignEvents((T)newValue);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			RebuildIndexes();
			FireListChanged(ListChangedType.ItemChanged, index);
		}

		/// <summary>
		/// Clearing also drops every index definition, not just the entries.
		/// </summary>
		protected override void OnClearComplete()
		{
			m_IndexedProperties.Clear();
			FireListChanged(ListChangedType.Reset, -1);
		}

		protected override void OnInsertComplete(int index, Object value)
		{
			// A row inserted before the end moves the rows after it, so the indexes are built again.
			if(index < List.Count - 1)
				RebuildIndexes();
			else
				IndexRow(index, value);

			FireListChanged(ListChangedType.ItemAdded, index);
		}

		private void IndexRow(int index, Object value)
		{
			// The first row with a given value is stored in Indexes as value to position; later
			// rows with that value go to Duplicates keyed by position. Rows at 0 and 2 both
			// holding "A" give Indexes["A"]=0 and Duplicates[2]="A", so Find returns 0.
			object propValue;
			foreach(PropertyDescriptor prop in m_IndexedProperties.Keys)
			{
				propValue = prop.GetValue(value);
				// A null value can't be a key; Find returns -1 for it anyway.
				if(propValue == null)
					continue;
				if(((IndexedProperty)m_IndexedProperties[prop]).Indexes.ContainsKey(propValue))
					((IndexedProperty)m_IndexedProperties[prop]).Duplicates.Add(index, propValue);
				else
					((IndexedProperty)m_IndexedProperties[prop]).Indexes.Add(propValue, index);
			}
		}
		protected override void OnRemoveComplete(int index, Object value)
		{
			// The rows after a removed one move up, and the first of its duplicates, if any,
			// becomes the row that Find returns, so the indexes are built again.
			IndexedProperty indexed;
			object propValue;
			if(index < List.Count)
				RebuildIndexes();
			else foreach(PropertyDescriptor prop in m_IndexedProperties.Keys)
			{
				indexed = (IndexedProperty)m_IndexedProperties[prop];
				propValue = prop.GetValue(value);
				if(propValue == null)
					continue;

				// Only the row that Indexes points at holds the value there; others are duplicates.
				if(indexed.Indexes.ContainsKey(propValue) && (int)indexed.Indexes[propValue] == index)
					indexed.Indexes.Remove(propValue);
				else
					indexed.Duplicates.Remove(index);
			}						
			
			// RemovedItems keeps only the latest item removed at each position; a later removal at
			// the same index replaces it.
			if(m_RemovedItems.Contains(index))
				m_RemovedItems.Remove(index);

			m_RemovedItems.Add(index, value);
			
			FireListChanged(ListChangedType.ItemDeleted, index);
		}

		#region Indexing Functions
		public void AddIndex(PropertyDescriptor property)
		{
			if(!m_IndexedProperties.Contains(property))
				m_IndexedProperties.Add(property, new IndexedProperty());
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
			m_IndexedProperties.Remove(property);
		}

		/// <summary>
		/// Fills every index again from the rows in their current order.
		/// </summary>
		private void RebuildIndexes()
		{
			foreach(IndexedProperty indexed in m_IndexedProperties.Values)
			{
				indexed.Indexes.Clear();
				indexed.Duplicates.Clear();
			}
			for(int i = 0; i < List.Count; i++)
				IndexRow(i, List[i]);
		}

		public PropertyDescriptor GetIndexByName(String indexName)
		{
			foreach(PropertyDescriptor prop in m_IndexedProperties.Keys){
				if(prop.Name == indexName)
					return prop;
			}			
			return null;
		}
		
		public int Find(PropertyDescriptor property, object key)
		{
			try{
				// Null and DBNull keys return -1. A key missing from the index unboxes null to
				// int, and that NullReferenceException also becomes -1.
				if(key != null && key != System.DBNull.Value)
					return (int)((IndexedProperty)m_IndexedProperties[property]).Indexes[key];
				else
					return -1;
			}
			catch(Exception ex){
				if(ex.GetType() == typeof(NullReferenceException))
					return -1;
				else
					throw ex;
			}
		}

		public int Find(String propertyName, object key)
		{
			return Find(GetIndexByName(propertyName), key);
		}

		public T FindObject(PropertyDescriptor property, object key)
		{
			// Any failed lookup yields default(T).
			try{
				return this[(int)((IndexedProperty)m_IndexedProperties[property]).Indexes[key]];
			}
			catch
			{
				return default(T);
			}
		}

		public T FindObject(String propertyName, object key)
		{
			return FindObject(GetIndexByName(propertyName), key);
		}
		#endregion

		#region Sorting

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			m_SortProperty = property;
			m_SortDirection = direction;
			
			Sort(new DefaultComparer(m_SortProperty, m_SortDirection));
			FireListChanged(ListChangedType.Reset, -1);
		}

		public void RemoveSort()
		{
			m_SortProperty = null;
		}

		public bool IsSorted
		{
			get{return (m_SortProperty != null);}
		}

		public PropertyDescriptor SortProperty
		{
			get{return m_SortProperty;}
		}

		public ListSortDirection SortDirection
		{
			get{return m_SortDirection;}
		}
		#endregion

		#region IBindingList interface

		bool IBindingList.AllowEdit{
			get{return true;}
		}

		bool IBindingList.AllowNew{
			get{return true;}
		}

		bool IBindingList.AllowRemove{
			get{return true;}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get{return true;}
		}

		bool IBindingList.SupportsSearching{
			// Searching is reported only once at least one index has been added.
			get{return m_IndexedProperties.Count > 0;}
		}

		bool IBindingList.SupportsSorting{
			get{return true;}
		}
		#endregion

		#region DefaultComparer
		private class DefaultComparer : IComparer
		{
			private PropertyDescriptor m_Prop;
			private ListSortDirection m_Dir;

			Int32 IComparer.Compare(Object x, Object y)
			{
				int retValue;
				// Descending order negates the invariant-culture comparison of the two property
				// values.
				if(m_Dir == ListSortDirection.Ascending){
					retValue = Comparer.DefaultInvariant.Compare(m_Prop.GetValue(x), m_Prop.GetValue(y));
				}
				else{
					retValue = -Comparer.DefaultInvariant.Compare(m_Prop.GetValue(x), m_Prop.GetValue(y));
				}
				return retValue;
			}

			public DefaultComparer()
			{}
			public DefaultComparer(PropertyDescriptor prop, ListSortDirection dir)
			{
				m_Prop = prop;
				m_Dir = dir;
			}
		}
		#endregion
	}
}
