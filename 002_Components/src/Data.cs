using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using Dalrivex.Charting.Design;
using System.Web.UI.Design;	



namespace Dalrivex.Charting {
	/// <summary>
	/// Encapsulates data of the chart.
	/// </summary>
	[TypeConverter(typeof(Dalrivex.Charting.Design.NoTitleExpandableObjectConverter))]
	[DefaultProperty("DataCategories")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.EnterpriseServices.ConstructionEnabled(false)]
	public partial class Data {
		internal Data ()
		{
			// Categories and series share one collection. Changing categories resizes every
			// series' values through it.
			m_pCollection			= new DataCollection();
			m_Categories	= new DataCategories(m_pCollection);
			m_Series		= new DataSeries(m_pCollection);
		}
		
		/// <summary>
		/// Collection of data categories.
		/// </summary>
		[
		Browsable(true),
		Description("Data categories."),
		Editor(typeof(Dalrivex.Charting.Design.DataCategoriesEditor), typeof(System.Drawing.Design.UITypeEditor)),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public DataCategories DataCategories {
			get {
				return m_Categories;
			}
		}

		/// <summary>
		/// Collection of data series.
		/// </summary>
		[
		Browsable(true),
		Description("Data series."),
		Editor(typeof(Dalrivex.Charting.Design.DataSeriesEditor), typeof(System.Drawing.Design.UITypeEditor)),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public DataSeries DataSeries {
			get {
				return m_Series;
			}
		}

		/// <summary>
		/// Clears the existing data.
		/// </summary>		
		public void Clear() {
			SetDimension(0, 0);
		}

		private DataCollection m_pCollection;		
		private DataCategories m_Categories;
		private DataSeries m_Series;
	}



	/// <summary>
	/// A collection of DataCategoriesItem objects.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.EnterpriseServices.ConstructionEnabled(false)]
	public class DataCategories :
	  System.Collections.IEnumerable,
	  System.Collections.ICollection,
	  System.Collections.IList {

		internal DataCategories(DataCollection	collection) {
			m_pCollection = collection;
		}

		/// <summary>
		/// Returns an enumerator that can iterate through a collection.
		/// </summary>
		/// <returns>An System.Collections.IEnumerator that can iterate through the System.Collections.IEnumerator.</returns>
		public virtual System.Collections.IEnumerator GetEnumerator() {
			return new DataCategoriesEnumerator(this);
		}

		/// <summary>
		/// Gets the number of categories contained in a collection.
		/// </summary>
		/// <returns>The number of elements contained in a collection.</returns>		
		public virtual int Count {
			get {				
				return m_pCollection.CategoriesCount;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is synchronized.
		/// </summary>
		/// <returns><strong>true</strong> if the collection is synchronized; otherwise, <strong>false</strong>.</returns>
		public virtual bool IsSynchronized {
			get {				
				return false;
			}
		}



		/// <summary>
		/// Gets an object that can be used to synchronize access to a collection.
		/// </summary>
		/// <returns>An object that can be used to synchronize access to the collection.</returns>
		public virtual object SyncRoot {
			get {				
				// Categories and series return the same object, so locking either one locks both.
				return m_pCollection;
			}
		}

		/// <summary>
		/// Copies the collection elements to an array, starting at a particular array index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from collection. The Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		/// <exception cref="System.ArgumentNullException">array is a null reference.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than zero.</exception>
		/// <exception cref="System.ArgumentException">array is multidimensional.<p>- or -</p><p>index is equal to or greater than the length of array.</p><p>- or -</p><p>The number of elements in the source is greater than the available space from index to the end of the destination array.</p></exception>
		/// <exception cref="System.InvalidCastException">The type of the source cannot be cast automatically to the type of the destination array.</exception>
		public virtual void CopyTo(System.Array array, int index) {
			if (array == null) {
				throw new ArgumentNullException("array is a null reference.");
			}
			if (index < 0) {
				throw new ArgumentOutOfRangeException("index is less than zero.");
			}
			if (array.Rank > 1) {
				throw new ArgumentException("array is multidimensional.");
			}
			// An index at or past the array's end throws even when the collection is empty.
			if (index >= array.GetLength(0)) {
				throw new ArgumentException("index is equal to or greater than the length of array.");
			}
			if (array.GetLength(0) - index < this.Count) {
				throw new ArgumentException("The number of elements in the source is greater than the available space from index to the end of the destination array.");
			}
			// An object[] passes, since object is assignable from any item type.
			if (!array.GetType().GetElementType().IsAssignableFrom(typeof(DataCategoriesItem))) {
				throw new InvalidCastException("The type of the source cannot be cast automatically to the type of the destination array.");
			}
			int i;
			for (i = index; i < this.Count + index; i++)	{
				((System.Collections.IList)array)[i] = get_Item(i - index);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the System.Collections.IList has a fixed size.
		/// </summary>
		/// <returns><strong>true</strong> if the IList has a fixed size; otherwise, <strong>false</strong>.</returns>
		public virtual bool IsFixedSize {
			get {				
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		/// <returns><strong>true</strong> if the collection is read-only; otherwise, <strong>false</strong>.</returns>
		public virtual bool IsReadOnly {
			get {				
				return false;
			}
		}

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the data category to get in the collection.</param>
		/// <returns>One element of collection.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index.</exception>
		public virtual object get_Item(int index) {
			if (index >= 0 && index < this.Count) {
				return m_pCollection.get_CategoriesItem(index);
			} else {
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			}
		}

		/// <summary>
		/// Sets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the data category to set in the collection.</param>
		/// <param name="obj">The new data category.</param>
		/// <exception cref="System.ArgumentNullException">obj is a null reference.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index.</exception>
		public virtual void set_Item(int index, object obj) {
			// Null is rejected before the index is checked. Replacing a category leaves the series
			// values as they are.
			if (obj == null) {
				throw new ArgumentNullException("obj is a null reference.");
			}
			if (index >= 0 && index < this.Count) {
				DataCategoriesItem category = obj as DataCategoriesItem;
				if (category == null) {
					throw new InvalidCastException("The type of the obj is not valid.");
				}					
				m_pCollection.set_CategoriesItem(index, category);
			} else {
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			}
		}

		object System.Collections.IList.this[int index] {
			get {
				return get_Item(index);
			}
			set {
				set_Item(index, value);
			}
		}

		/// <summary>
		/// Adds an data category to the collection.
		/// </summary>
		/// <param name="value">The System.Object to add to the System.Collections.IList.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		/// <exception cref="System.ArgumentNullException">value is a null reference.</exception>
		/// <exception cref="System.InvalidCastException">The type of the value is not valid.</exception>
		public virtual int Add(object value) {
			if (value == null) {
				throw new ArgumentNullException("value is a null reference.");
			}
			DataCategoriesItem category = value as DataCategoriesItem;
			if (category == null) {
				throw new InvalidCastException("The type of the value is not valid.");
			}
			return m_pCollection.AddCategory(category);
		}
		
		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public virtual void Clear() {
			int i;
			// Each removal of index 0 also shrinks every series by one. The series remain, holding
			// empty value arrays.
			for (i = m_pCollection.CategoriesCount; i > 0; i -= 1)	{
				m_pCollection.RemoveCategoryAt(0);
			}			
		}

		/// <summary>
		/// Determines whether the System.Collections.IList contains a specific value.
		/// </summary>
		/// <param name="value">The System.Object to locate in the System.Collections.IList.</param>
		/// <returns><strong>true</strong>, If the System.Object is found in the System.Collections.IList; otherwise, <strong>false</strong>.</returns>
		public virtual bool Contains(object value) {
			return (this.IndexOf(value) > -1);
		}

		/// <summary>
		/// Determines the index of a specific item in the System.Collections.IList.
		/// </summary>
		/// <param name="value">The System.Object to locate in the System.Collections.IList.</param>
		/// <returns>The index of value if found in the list; otherwise, -1.</returns>
		public virtual int IndexOf(object value) {
			int i, n;
			n = this.Count;
			for (i = 0; i < n; i += 1)	{
				// DataCategoriesItem does not override Equals, so this matches by reference. Two
				// categories with equal captions stay distinct, and null is never found.
				if (get_Item(i).Equals(value)) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The System.Object to insert into the System.Collections.IList.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index in the System.Collections.IList. </exception>
		public virtual void Insert(int index, object value) {
			// An index equal to Count is allowed and appends.
			if (index >= 0 && index <= this.Count) {
				// A null value fails the cast and throws InvalidCastException, not
				// ArgumentNullException.
				DataCategoriesItem category = value as DataCategoriesItem;
				if (category == null) {
					throw new InvalidCastException("The type of the value is not valid.");
				}
				m_pCollection.InsertCategory(index, category);
			} else {
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <param name="value">The System.Object to remove from the System.Collections.IList.</param>
		public virtual void Remove(object value) {
			int index = IndexOf(value);
			if (index > -1) {
				m_pCollection.RemoveCategoryAt(index);
			}
		}

		/// <summary>
		/// Removes the IList item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		public virtual void RemoveAt(int index) {
			// An invalid index throws from the underlying list before any series changes.
			m_pCollection.RemoveCategoryAt(index);			
		}

		/// <summary>
		/// Names the item type for declarative markup: Mono's page parser takes it from a public property named Item. Always null.
		/// </summary>
		[Browsable(false)]
		public DataCategoriesItem Item {
			get {
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the data category to get in the collection.</param>
		/// <returns>One element of the collection.</returns>
		/// <exception cref="System.ArgumentNullException">obj is a null reference.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index.</exception>
		[System.Runtime.CompilerServices.IndexerName("TypedItem")]
		public DataCategoriesItem this[int index] {
			// The indexer is named TypedItem because the default name Item would clash with the
			// Item property.
			get {
				return (DataCategoriesItem)(get_Item(index));
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("obj is a null reference.");
				}
				if (index >= 0 && index < this.Count) {
					set_Item(index, value);
				} else {
					throw new ArgumentOutOfRangeException("index is not a valid index.");
				}
			}			
		}		

		/// <summary>
		/// Gets the captions of data categories in an ArrayList.
		/// </summary>
		public ArrayList Captions {
			get {						
				int i;
				ArrayList arr = new ArrayList();
				for (i = 0; i < m_pCollection.CategoriesCount; i += 1) {
					// Clone on a string returns the same instance. A category whose Caption was
					// set to null makes this getter throw.
					arr.Add(m_pCollection.get_CategoriesItem(i).Caption.Clone());
				}
				return arr;
			}
		}

		internal DataCollection Collection {
			get {
				return m_pCollection;
			}
		}

		private DataCollection m_pCollection;

	}


	/// <summary>
	/// Encapsulates data related to one data category.
	/// </summary>
	[TypeConverter(typeof(Dalrivex.Charting.Design.NoTitleExpandableObjectConverter))]
	[DefaultProperty("Caption")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.EnterpriseServices.ConstructionEnabled(true)]
	public class DataCategoriesItem {
		/// <summary>
		/// Initializes a new instance of the DataCategoriesItem class.		
		/// </summary>
		public DataCategoriesItem ()
		{				
			// Captions start empty, not null, so Captions on the collection can clone them.
			m_pCaption	= "";			
		}


		/// <summary>
		/// The name of the data category that will be used as labels on a particular axis of the collection the data
		/// category belongs to.
		/// </summary>
		[
		Category("DataCategory"),		
		Browsable(true),
		Description("The caption of the data category.")
		]
		public string Caption {
			get {
				return m_pCaption;
			}
			set {
				m_pCaption = value;
			}
		}




		private string m_pCaption;		
	}


	/// <summary>
	/// A collection of DataSeries objects.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.EnterpriseServices.ConstructionEnabled(false)]
	public class DataSeries :
	  System.Collections.IEnumerable,
	  System.Collections.ICollection,
	  System.Collections.IList {

		internal DataSeries(DataCollection	collection) {
			m_pCollection = collection;
		}

		/// <summary>
		/// Returns an enumerator that can iterate through a collection.
		/// </summary>
		/// <returns>An System.Collections.IEnumerator that can iterate through the System.Collections.IEnumerator.</returns>
		public virtual System.Collections.IEnumerator GetEnumerator() {
			return new DataSeriesEnumerator(this);
		}

		/// <summary>
		/// Gets the number of data series contained in a collection.
		/// </summary>
		/// <returns>The number of elements contained in a collection.</returns>		
		public virtual int Count {
			get {				
				return m_pCollection.SeriesCount;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is synchronized.
		/// </summary>
		/// <returns><strong>true</strong> if the collection is synchronized; otherwise, <strong>false</strong>.</returns>
		public virtual bool IsSynchronized {
			get {				
				return false;
			}
		}



		/// <summary>
		/// Gets an object that can be used to synchronize access to a collection.
		/// </summary>
		/// <returns>An object that can be used to synchronize access to the collection.</returns>
		public virtual object SyncRoot {
			get {				
				// This is the same object the categories return.
				return m_pCollection;
			}
		}

		/// <summary>
		/// Copies the collection elements to an array, starting at a particular array index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from collection. The Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		/// <exception cref="System.ArgumentNullException">array is a null reference.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is less than zero.</exception>
		/// <exception cref="System.ArgumentException">array is multidimensional.<p>- or -</p><p>index is equal to or greater than the length of array.</p><p>- or -</p><p>The number of elements in the source is greater than the available space from index to the end of the destination array.</p></exception>
		/// <exception cref="System.InvalidCastException">The type of the source cannot be cast automatically to the type of the destination array.</exception>
		public virtual void CopyTo(System.Array array, int index) {
			if (array == null) {
				throw new ArgumentNullException("array is a null reference.");
			}
			if (index < 0) {
				throw new ArgumentOutOfRangeException("index is less than zero.");
			}
			if (array.Rank > 1) {
				throw new ArgumentException("array is multidimensional.");
			}
			if (index >= array.GetLength(0)) {
				throw new ArgumentException("index is equal to or greater than the length of array.");
			}
			if (array.GetLength(0) - index < this.Count) {
				throw new ArgumentException("The number of elements in the source is greater than the available space from index to the end of the destination array.");
			}
			// An object[] passes, since object is assignable from any item type.
			if (!array.GetType().GetElementType().IsAssignableFrom(typeof(DataSeriesItem))) {
				throw new InvalidCastException("The type of the source cannot be cast automatically to the type of the destination array.");
			}
			int i;
			for (i = index; i < this.Count + index; i++)	{
				((System.Collections.IList)array)[i] = get_Item(i - index);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the System.Collections.IList has a fixed size.
		/// </summary>
		/// <returns><strong>true</strong> if the IList has a fixed size; otherwise, <strong>false</strong>.</returns>
		public virtual bool IsFixedSize {
			get {				
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		/// <returns><strong>true</strong> if the collection is read-only; otherwise, <strong>false</strong>.</returns>
		public virtual bool IsReadOnly {
			get {				
				return false;
			}
		}

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the data series to get in the collection.</param>
		/// <returns>One element of collection.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index.</exception>
		public virtual object get_Item(int index) {
			if (index < 0 || index >= this.Count) {
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			}
			return m_pCollection.get_SeriesItem(index);
		}

		/// <summary>
		/// Sets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the data series to set in the collection.</param>
		/// <param name="obj">The new data series.</param>
		/// <exception cref="System.ArgumentNullException">obj is a null reference.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index.</exception>
		public virtual void set_Item(int index, object obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj is a null reference.");
			}
			if (index >= 0 && index < this.Count) {
				DataSeriesItem series = obj as DataSeriesItem;
				if (series == null) {
					throw new InvalidCastException("The type of the obj is not valid.");
				}
				m_pCollection.set_SeriesItem(index, series);
			} else {
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			}
		}

		object System.Collections.IList.this[int index] {
			get {
				return get_Item(index);
			}
			set {
				set_Item(index, value);
			}
		}


		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="value">The System.Object to add to the System.Collections.IList.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		/// <exception cref="System.ArgumentNullException">value is a null reference.</exception>
		/// <exception cref="System.InvalidCastException">The type of value is not valid.</exception>
		public virtual int Add(object value) {
			if (value == null) {
				throw new ArgumentNullException("value is a null reference.");
			}
			DataSeriesItem series = value as DataSeriesItem;

			if (series == null) {
				throw new InvalidCastException("The type of the value is not valid.");	
			}
			// A series without assigned values gets one zero per current category. Assigned values
			// are kept as given, so they should already hold one value per category.
			if (!series.DataAssigned) {
				double[] values = new double[m_pCollection.CategoriesCount];
				// The loop only restates the zeros a new double array already holds.
				for (int i = 0; i < m_pCollection.CategoriesCount; i+=1) {
					values[i] = 0.0;				
				}
				series.Values = values;		
			}
			return m_pCollection.AddSeries(series);
		}
		
		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public virtual void Clear() {
			int i; 
			
			// Removing series leaves the categories as they are.
			for (i = m_pCollection.SeriesCount; i > 0; i-=1) {
				m_pCollection.RemoveSeriesAt(0);
			}
				
		}

		/// <summary>
		/// Determines whether the System.Collections.IList contains a specific value.
		/// </summary>
		/// <param name="value">The System.Object to locate in the System.Collections.IList.</param>
		/// <returns><strong>true</strong>, If the System.Object is found in the System.Collections.IList; otherwise, <strong>false</strong>.</returns>
		public virtual bool Contains(object value) {
			return this.IndexOf(value) > -1;
		}

		/// <summary>
		/// Determines the index of a specific item in the System.Collections.IList.
		/// </summary>
		/// <param name="value">The System.Object to locate in the System.Collections.IList.</param>
		/// <returns>The index of value if found in the list; otherwise, -1.</returns>
		public virtual int IndexOf(object value) {
			int i, n;
						
			n = this.Count;
			for (i = 0; i < n; i++) {
				// DataSeriesItem does not override Equals, so this matches by reference. Null is
				// never found.
				if (get_Item(i).Equals(value)) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The System.Object to insert into the System.Collections.IList.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index in the System.Collections.IList. </exception>
		public virtual void Insert(int index, object value) {
			// An index equal to Count is allowed and appends. A null value throws
			// InvalidCastException.
			if (index >= 0 && index <= this.Count) {
				DataSeriesItem series = value as DataSeriesItem;
				if (series == null) {
					throw new InvalidCastException("The type of the value is not valid.");
				}
				if (!series.DataAssigned) {
					double[] values = new double[m_pCollection.CategoriesCount];
					for (int i = 0; i < m_pCollection.CategoriesCount; i+=1) {
						values[i] = 0.0;				
					}
					series.Values = values;
				}
				m_pCollection.InsertSeries(index, series);
			} else {
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <param name="value">The System.Object to remove from the System.Collections.IList.</param>
		public virtual void Remove(object value) {
			int index = IndexOf(value);

			if (index > -1) {				
				m_pCollection.RemoveSeriesAt(index);
			}
			
		}

		/// <summary>
		/// Removes the IList item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		public virtual void RemoveAt(int index) {
			// An invalid index throws from the underlying list.
			m_pCollection.RemoveSeriesAt(index);
		}

		/// <summary>
		/// Names the item type for declarative markup: Mono's page parser takes it from a public property named Item. Always null.
		/// </summary>
		[Browsable(false)]
		public DataSeriesItem Item {
			get {
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the data series to get in the collection.</param>
		/// <returns>One element of collection.</returns>
		/// <exception cref="System.ArgumentNullException">obj is a null reference.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index.</exception>
		[System.Runtime.CompilerServices.IndexerName("TypedItem")]
		public DataSeriesItem this[int index] {
			// The indexer is named TypedItem because the default name Item would clash with the
			// Item property.
			get {
				return (DataSeriesItem)(get_Item(index));
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("obj is a null reference.");
				}
				if (index >= 0 && index < this.Count) {
					set_Item(index, value);
				} else {
					throw new ArgumentOutOfRangeException("index is not a valid index.");
				}
			}			
		}		

		/// <summary>
		/// Gets the captions of data series item in an ArrayList.
		/// </summary>
		public ArrayList Captions {
			get {						
				int i;
				ArrayList arr = new ArrayList();
				for (i = 0; i < m_pCollection.SeriesCount; i += 1) {
					// Null captions are added as they are. The list is new on every call, so edits
					// to it do not reach the series.
					arr.Add(m_pCollection.get_SeriesItem(i).Caption);
				}
				return arr;
			}
		}

		internal DataCollection Collection {
			get {
				return m_pCollection;
			}
		}

		private DataCollection m_pCollection;
	}

	/// <summary>
	/// Encapsulates related data that form a data series of the chart.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.EnterpriseServices.ConstructionEnabled(true)]
	[TypeConverter(typeof(Dalrivex.Charting.Design.NoTitleExpandableObjectConverter))]
	[DefaultProperty("Values")]
	public class DataSeriesItem {
		/// <summary>
		/// Initializes a new instance of the DataSeriesItem class.		
		/// </summary>
		public DataSeriesItem(string	caption,
							   double[]	values)
		{				
			// Both arguments are cloned, so the caller's array can change afterwards without
			// effect. Null for either throws.
			m_pCaption = (string)caption.Clone();
			m_pValues = (double[])values.Clone();
			m_bDataAssigned = true;
		}

		public DataSeriesItem() {
			m_pCaption		= "";
			// Unassigned data lets DataSeries.Add and Insert fill in zeros sized to the
			// categories.
			m_pValues		= new double[0];
			m_bDataAssigned	= false;
		}

		/// <summary>
		/// The name of the data series to be shown in the legend and on the chart.
		/// </summary>
		[
		Category("DataSeries"),		
		Browsable(true),
		Description("The caption of the data series.")
		]
		public string Caption {
			get {
				return m_pCaption;
			}
			set {
				m_pCaption = value;
			}
		}
				
		/// <summary>
		/// The values of each item in one data series.
		/// </summary>
		[
		Category("DataSeries"),		
		Browsable(true),
		Description("The values of data series."),
		TypeConverter(typeof(Dalrivex.Charting.Design.DoubleArrayConverter)),  
		PersistenceMode(PersistenceMode.Attribute)
		]
		public double[] Values {
			get {
				return m_pValues;
			}
			set {
				// The array is stored, not copied, so later edits through it or through the getter
				// change the series. Setting even null marks the data as assigned.
				m_pValues = value;
				m_bDataAssigned = true;
			}
		}

		internal bool DataAssigned {
			get {
				return m_bDataAssigned;
			}
		}

		/// <summary>
		/// This drops the slot at index, which must be below Length. [a,b,c,d] with index 1 becomes
		/// [a,c,d]; the second copy moves 2 values from source index 2. An empty array throws.
		/// </summary>
		internal void DecreaseDimension(int index) {
			double[] values = new double[m_pValues.Length - 1];
			Array.Copy(m_pValues, 0, values, 0, index);
			Array.Copy(m_pValues, index + 1, values, index, values.Length - index);
			m_pValues = values;
		}

		/// <summary>
		/// This inserts a zero at index, and index may equal Length to append. [a,b,c] with index 1
		/// becomes [a,0,b,c].
		/// </summary>
		internal void IncreaseDimension(int index) {
			double[] values = new double[m_pValues.Length + 1];
			Array.Copy(m_pValues, 0, values, 0, index);
			Array.Copy(m_pValues, index, values, index + 1, m_pValues.Length - index);
			m_pValues = values;
		}


		private string		m_pCaption;
		private double[]	m_pValues;
		private bool		m_bDataAssigned;
	}	

	internal partial class DataCollection {
		public DataCollection() {
			m_pCategoriesItems	= new ArrayList();
			m_pSeriesItems			= new ArrayList();
		}

		public int AddCategory(DataCategoriesItem value) {
			// Appending goes through InsertCategory so every series gains its zero slot.
			InsertCategory(m_pCategoriesItems.Count, value);
			return m_pCategoriesItems.Count - 1;
		}

		/// <summary>
		/// The category is removed before the series shrink, so a bad index throws with the series
		/// untouched.
		/// </summary>
		public void RemoveCategoryAt(int index) {
			m_pCategoriesItems.RemoveAt(index);						
			int i = m_pSeriesItems.Count;
			while (i > 0) {
				i--;
				((DataSeriesItem)m_pSeriesItems[i]).DecreaseDimension(index);
			}
		}

		public int CategoriesCount {
			get {
				return m_pCategoriesItems.Count;
			}
		}

		public DataCategoriesItem get_CategoriesItem(int index) {
			return (DataCategoriesItem)m_pCategoriesItems[index];
		}

		/// <summary>
		/// Removing a series leaves the categories untouched.
		/// </summary>
		public void RemoveSeriesAt(int index) {
			m_pSeriesItems.RemoveAt(index);
		}

		public int SeriesCount {
			get {
				return m_pSeriesItems.Count;
			}
		}
		public DataSeriesItem get_SeriesItem(int index) {
			return (DataSeriesItem)m_pSeriesItems[index];
		}

		/// <summary>
		/// This is a copy of one series' values, so edits do not reach the series.
		/// </summary>
		public double[] get_DataRow(int index) {
			return (double[])(((DataSeriesItem)m_pSeriesItems[index]).Values.Clone());
		}

		[System.Runtime.CompilerServices.IndexerName("DataColumn")]
		public double[] this[int index] {
			get {
				int i;		
				double[] result = new double[m_pSeriesItems.Count];
				for (i = 0; i < m_pSeriesItems.Count; i+=1) {
					// This takes one value from each series at a category index. Every series must
					// hold that index.
					result[i] = ((DataSeriesItem)m_pSeriesItems[i]).Values[index];
				}
				return result;
			}
		}


		private System.Collections.ArrayList m_pCategoriesItems;
		private System.Collections.ArrayList m_pSeriesItems;
	}

	internal class DataCategoriesEnumerator : System.Collections.IEnumerator {		
		public DataCategoriesEnumerator(DataCategories categories) {
			m_Categories    = categories;
			m_nIndex			= -1;
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public virtual void Reset () {			
			m_nIndex = -1;
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns><strong>true</strong> if the enumerator was successfully advanced to the next element; <strong>false</strong> if the enumerator has passed the end of the collection.</returns>
		public virtual bool MoveNext () {			
			m_nIndex++;
			// Count is read on every step, so items added or removed while enumerating change what
			// is visited and raise no error.
			return m_nIndex < m_Categories.Count;
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <returns>The current element in the collection.</returns>
		public virtual object Current {
			get {				
				// Before the first MoveNext or after the end, this throws
				// ArgumentOutOfRangeException.
				return m_Categories.get_Item(m_nIndex);
			}
		}

		private DataCategories m_Categories;
		private int		 m_nIndex;
	}


	internal class DataSeriesEnumerator : System.Collections.IEnumerator {
		public DataSeriesEnumerator(DataSeries series) {
			m_Series    = series;
			m_nIndex			= -1;
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public virtual void Reset () {			
			m_nIndex = -1;
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns><strong>true</strong> if the enumerator was successfully advanced to the next element; <strong>false</strong> if the enumerator has passed the end of the collection.</returns>
		public virtual bool MoveNext () {			
			m_nIndex++;
			return m_nIndex < m_Series.Count;
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <returns>The current element in the collection.</returns>
		public virtual object Current {
			get {				
				// Before the first MoveNext or after the end, this throws
				// ArgumentOutOfRangeException.
				return m_Series.get_Item(m_nIndex);
			}
		}

		private DataSeries m_Series;
		private int m_nIndex;
	}
}
