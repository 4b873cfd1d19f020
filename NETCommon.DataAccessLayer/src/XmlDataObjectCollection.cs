/*
 * Bindable list of XML data objects for data-binding controls. It implements IList<T>, the
 * non-generic IList, IBindingList and IBindingListView, and raises ListChanged after changes.
 * Mutations go to dataObjects, the list callers see. While a filter is active, savedData holds the
 * full unfiltered snapshot, and add, insert, replace, remove and clear are mirrored into it, so
 * removing the filter restores the edited set. Sorting reorders the visible list in place by a
 * property descriptor. Filtering accepts one comparison of the form Name=value, Name>value or
 * Name<value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Xml.Schema;
        
namespace NETCommon.DataAccessLayer {
    public abstract class XmlDataObjectCollection<T> : XmlDataObject, IList<T>, IListSource, IBindingList, IBindingListView   
                                                where T : XmlDataObject {
        /// <summary>
        /// The visible list; setting Filter replaces it with a new filtered list.
        /// </summary>
        private List<T> dataObjects = new List<T>();
        /// <summary>
        /// Checked by Add, Insert, RemoveAt, Remove, Clear and the indexer setter, which throw
        /// InvalidOperationException when it is set.
        /// </summary>
        private bool readOnly = false;
        /// <summary>
        /// Reported through SupportsSorting, so bound controls can be told whether to offer
        /// sorting.
        /// </summary>
        private bool sortEnabled = true;
        private bool isSorted = false;
        private ListSortDirection direction;
        private PropertyDescriptor sortProperty = null;
        /// <summary>
        /// Last filter text; empty means unfiltered.
        /// </summary>
        private string filter = "";
        /// <summary>
        /// Full unfiltered contents while a filter is applied, and null otherwise.
        /// </summary>
        private List<T> savedData = null;

        /// <summary>
        /// Gives subclasses direct access to the visible list, without read-only checks or change
        /// events.
        /// </summary>
        protected List<T> GetListT() {
            return dataObjects;
        }

        public XmlDataObjectCollection(bool readOnly) {
            this.readOnly = readOnly;
        }

        public XmlDataObjectCollection()
            : this(false) {
        }

        public XmlDataObjectCollection(T[] items, bool readOnly)
            : this(readOnly) {
            // Items are added without the read-only check, so a read-only collection can still be
            // filled here.
            dataObjects.AddRange(items);
        }

        public XmlDataObjectCollection(T[] items)
            : this(items, false) {
        }


        #region IListSource members
        public bool ContainsListCollection {
            get { return false; }
        }


        public IList GetList() {
            // Returning itself, with ContainsListCollection false, lets binding use this object
            // directly as the list.
            return this;           
        }
        #endregion


        #region IList members

        int IList.Add(object value) {
            Add(value as T);
            // The returned index assumes the item was appended at the end.
            return Count - 1;
        }


        void IList.Clear() {
            Clear();
            FireListChanged(ListChangedType.Reset, 0);            
        }

        bool IList.Contains(object value) {
            return Contains(value as T);
        }

        int IList.IndexOf(object value) {
            return IndexOf(value as T);
        }

        void IList.Insert(int index, object value) {
            Insert(index, value as T);
        }

        bool IList.IsFixedSize {
            get { return false; }
        }

        bool IList.IsReadOnly {
            get { return readOnly; }
        }

        void IList.Remove(object value) {
            Remove(value as T);
        }

        void IList.RemoveAt(int index) {
            RemoveAt(index);
        }

        object IList.this[int index] {
            get {
                return this[index];
            }
            set {
                this[index] = value as T;
            }
        }

        #endregion


        #region ICollection Members

        void ICollection.CopyTo(Array array, int index) {
            // The cast throws if the target array is not a T[].
            CopyTo((T[]) array, index);
        }

        int ICollection.Count {
            get { return Count; }
        }

        bool ICollection.IsSynchronized {
            get { return false; }
        }

        object ICollection.SyncRoot {
            get { return this; }
        }

        #endregion


        /// <summary>
        /// Subclasses can override this to describe display columns; the base returns null.
        /// </summary>
        public virtual XmlDataObjectView View {
            get { return null; }
        }

        #region IList<T> Members

        public virtual int IndexOf(T item) {
            return dataObjects.IndexOf(item);
        }

        public virtual void Insert(int index, T item) {
            if (readOnly) {
                throw new InvalidOperationException("The collection is read only");
            }
            // While filtered, the new item goes into the snapshot just before the item it
            // displaces in the visible list, or at the snapshot's end when inserting at Count.
            // Example: visible [B,D] from snapshot [A,B,C,D]; Insert(1, X) finds D at snapshot
            // index 3 and gives [A,B,C,X,D]. The position has to be computed before dataObjects
            // changes.
            if (savedData != null) savedData.Insert(index < Count ? savedData.IndexOf(dataObjects[index]) : savedData.Count, item);
            dataObjects.Insert(index, item);
            FireInsert(index);
        }

        public virtual void RemoveAt(int index) {
            if (readOnly) {
                throw new InvalidOperationException("The collection is read only");
            }
            // The snapshot entry is removed first, because dataObjects[index] is needed to find
            // it.
            if (savedData != null) savedData.Remove(dataObjects[index]);
            dataObjects.RemoveAt(index);
            FireRemove(index);
        }

        public T this[int index] {
            get {
                return dataObjects[index];
            }
            set {
                if (readOnly) {
                    throw new InvalidOperationException("The collection is read only");
                }
                // The replaced item is looked up in the snapshot before the visible slot changes.
                if (savedData != null) savedData[savedData.IndexOf(dataObjects[index])] = value;
                dataObjects[index] = value;
                FireListChanged(ListChangedType.ItemChanged, index);
            }
        }

        #endregion

        #region ICollection<T> Members

        public virtual void Add(T item) {
            if (readOnly) {
                throw new InvalidOperationException("The collection is read only");
            }
            // Mirroring into the snapshot means a new item is still present after the filter is
            // removed, even if it would not pass the filter.
            if (savedData != null) savedData.Add(item);
            dataObjects.Add(item);
            FireAdd();
        }

        public T[] ToArray() {
            return dataObjects.ToArray();
        }


        public void AddRange(T[] items) {
            // A single ItemAdded event is raised for the last index, not one per item.
            if (savedData != null) savedData.AddRange(items);
            dataObjects.AddRange(items);
            FireAdd();
        }

        public virtual void Clear() {
            if (readOnly) {
                throw new InvalidOperationException("The collection is read only");
            }
            if (savedData != null) savedData.Clear();
            dataObjects.Clear();
            FireListChanged(ListChangedType.Reset, 0);
        }

        public virtual bool Contains(T item) {
            return dataObjects.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex) {
            dataObjects.CopyTo(array, arrayIndex);
        }

        public virtual int Count {
            get { return dataObjects.Count; }
        }

        public virtual bool IsReadOnly {
            get { return readOnly;  }
        }

        /// <summary>
        /// FireRemove runs only when the item was found and removed.
        /// </summary>
        public virtual bool Remove(T item) {
            if (readOnly) {
                throw new InvalidOperationException("The collection is read only");
            }
            // The index is taken before removal so the ItemDeleted event can report where the item
            // was.
            int index = dataObjects.IndexOf(item);
            bool ret = dataObjects.Remove(item);
            if (ret && savedData != null) savedData.Remove(item);
            if (ret) FireRemove(index);
            return ret;
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator() {
            return dataObjects.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() {
            return dataObjects.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Sorts the visible list in place with a comparison that reads the property from each
        /// item. Nulls sort before values, non-null values go through an invariant-culture
        /// Comparer, and Descending negates the result. Any exception, such as values that do not
        /// implement IComparable, makes that pair compare equal. The unfiltered snapshot is not
        /// reordered.
        /// </summary>
        protected virtual void Sort(PropertyDescriptor propDesc, ListSortDirection direction) {
            dataObjects.Sort(
                (T t1, T t2) => {
                    object v1 = null;
                    object v2 = null;
                    int retVal = 0;
                    try {
                        v1 = propDesc.GetValue(t1);
                        v2 = propDesc.GetValue(t2);

                        if (v1 == null && v2 == null) {
                            return 0;
                        } else if (v1 == null && v2 != null) {
                            retVal = -1;
                        } else if (v1 != null && v2 == null) {
                            retVal = 1;
                        } else {
                            Comparer comp = new Comparer(CultureInfo.InvariantCulture);
                            retVal = comp.Compare(v1, v2);
                        }

                        if (direction == ListSortDirection.Descending) {
                            // Example: comparing 3 and 5 gives -1, which becomes 1 here, so 5
                            // sorts first.
                            retVal *= -1;
                        }
                        return retVal;
                    } catch {
                        return 0;
                    }
                });
        }

        #region IBindingList, IBindingListView members

        public void AddIndex(PropertyDescriptor property) {
            throw new NotImplementedException("AddIndex");
        }

        public object AddNew() {
            throw new NotImplementedException("AddNew");
        }

        public bool AllowEdit {
            get { return true; }
        }

        public bool AllowNew {
            get { return true; }
        }

        public bool AllowRemove {
            get { return true; }
        }

        /// <summary>
        /// Sorts the list in place once and raises Reset. Items added later are not kept in order.
        /// </summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
            // These settings are what IsSorted, SortDirection and SortProperty report.
            sortProperty = property;
            this.direction = direction;
            isSorted = true;
            Sort(property, direction);
            FireListChanged(ListChangedType.Reset, 0);
        }

        public int Find(PropertyDescriptor property, object key) {
            throw new NotImplementedException("Find");
        }

        public bool IsSorted {
            get { return isSorted; }
        }

        public event ListChangedEventHandler ListChanged;

        public void RemoveIndex(PropertyDescriptor property) {
            throw new NotImplementedException("RemoveIndex");
        }

        public void RemoveSort() {
            // Only the flag is cleared; the items keep their sorted order.
            isSorted = false;
        }

        public ListSortDirection SortDirection {
            get { return direction; }
        }

        public PropertyDescriptor SortProperty {
            get { return sortProperty; }
        }

        public bool SupportsChangeNotification {
            get { return true; }
        }

        public bool SupportsSearching {
            get { return false; }
        }

        public bool SupportsSorting {
            get { return sortEnabled; }
        }
        #endregion

        public bool SortEnabled {
            get {
                return sortEnabled;
            }
            set {
                sortEnabled = value;
            }
        }

        /// <summary>
        /// The snapshot is taken only once, so each new filter applies to the full data rather than
        /// to the previous filter's result.
        /// </summary>
        private void SaveData() {
            if (savedData != null) {
                return;
            }

            savedData = new List<T>(dataObjects);
        }

        /// <summary>
        /// Items added to or removed from the filtered list are kept here, because the changes are
        /// made to the snapshot too.
        /// </summary>
        private void RestoreData() {
            if (savedData != null) {
                // The snapshot's contents replace the visible list. The snapshot is then dropped,
                // so later edits are no longer mirrored.
                dataObjects.Clear();
                dataObjects.AddRange(savedData);
                savedData.Clear();
                savedData = null;
            }
        }

        /// <summary>
        /// Returns a new list of matches. Any malformed filter lands in the catch and yields an
        /// empty list: no operator, an empty value, an unknown property, &lt; or &gt; on a string
        /// property, or a value that will not convert.
        /// </summary>
        private List<T> FilterData(string filter, List<T> data) {
            try {
                List<T> retData = new List<T>();
                
                int idx = -1;
                // The first =, > or < splits the filter; e.g. Price>10 gives column Price,
                // operator > and value 10. Nothing is trimmed, so in "Price > 10" the column name
                // is "Price " and no property is found.
                idx = filter.IndexOfAny(new char[] { '=', '>', '<' });
                if (idx < 0) {
                    throw new Exception();
                }
                string colName = filter.Substring(0, idx);
                string filterValue = filter.Substring(idx + 1);
                char ch = filter[idx];

                if (String.IsNullOrEmpty(filterValue)) {
                    throw new Exception();
                }

                PropertyDescriptor prop = FindProperty(colName);
                if (prop == null) {
                    throw new Exception();
                }

                if (prop.PropertyType == typeof(string) && ch != '=') {
                    throw new Exception();
                }

                foreach (T item in data) {
                    object v = prop.GetValue(item);
                    // Items whose property value is null never match.
                    if (v != null) {
                        // For string properties, a value containing * is a wildcard pattern.
                        // Without *, it is a case-insensitive prefix match, so Name=sm matches
                        // Smith.
                        if (prop.PropertyType == typeof(string)) {
                            if (filterValue.Contains("*")) {
                                if (Wildcard.CheckString(v.ToString(), filterValue)) {
                                    retData.Add(item);
                                }
                            } else {
                                if (v.ToString().ToLower().StartsWith(filterValue.ToLower())) {
                                    retData.Add(item);
                                }
                            }
                        } else {
                            if (prop.PropertyType == typeof(DateTime)) {
                                // DateTime values are cut to their date, so a filter compares
                                // whole days.
                                v = ((DateTime)v).Date;
                            }

                            TypeConverter cnv = TypeDescriptor.GetConverter(prop.PropertyType);
                            Comparer cp = new Comparer(CultureInfo.InvariantCulture);
                            // The filter text is converted to the property's type with the
                            // invariant culture. An item is kept when the comparison gives 0 for
                            // =, -1 for < or 1 for >.
                            int ret = cp.Compare(v, cnv.ConvertFromInvariantString(filterValue));
                            if (ret == 0 && ch == '=') {
                                retData.Add(item);
                            } else if (ret == -1 && ch == '<') {
                                retData.Add(item);
                            } else if (ret == 1 && ch == '>') {
                                retData.Add(item);
                            }
                        }
                    }
                }

                return retData;
            } catch {
                return new List<T>();
            }
        }

        private PropertyDescriptor FindProperty(string propName) {
            // Lookup is by exact, case-sensitive name among T's properties.
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(typeof(T))) {
                if (prop.Name == propName) return prop;
            }
            return null;
        }

        public void ApplySort(ListSortDescriptionCollection sorts) {
            throw new NotImplementedException();
        }

        public string Filter {
            get {
                return filter;
            }
            set {
                filter = value;
                // The snapshot is taken before filtering, so an empty filter can restore it and a
                // non-empty one can filter the full data.
                SaveData();

                if (String.IsNullOrEmpty(filter)) {
                    RestoreData();
                } else {
                    // dataObjects becomes a new list, so edits go there while savedData keeps the
                    // full set.
                    dataObjects = FilterData(filter, savedData);
                }
                FireListChanged(ListChangedType.Reset, 0);
            }
        }

        private void FireListChanged(ListChangedType type, int index) {
            if (ListChanged != null) {
                // Exceptions from ListChanged handlers are swallowed, so a failing subscriber does
                // not abort the change that raised the event.
                try {
                    ListChanged(this, new ListChangedEventArgs(type, index));
                } catch { }
            }
        }

        private void FireAdd() {
            // Reports the last index, which is the new item after Add and only the final item
            // after AddRange.
            FireListChanged(ListChangedType.ItemAdded, Count - 1);
        }

        private void FireInsert(int index) {
            FireListChanged(ListChangedType.ItemAdded, index);
        }

        private void FireRemove(int index) {
            FireListChanged(ListChangedType.ItemDeleted, index);
        }

        public void RemoveFilter() {
            RestoreData();
            filter = "";
            FireListChanged(ListChangedType.Reset, 0);
        }


        public ListSortDescriptionCollection SortDescriptions {
            get { throw new NotImplementedException(); }
        }

        public bool SupportsAdvancedSorting {
            get { return false; }
        }

        public bool SupportsFiltering {
            get { return true; }
        }

        public void RefreshItem(int index) {
            // Lets callers tell bound controls that an item's properties changed in place.
            FireListChanged(ListChangedType.ItemChanged, index);
        }
    }
}
