using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.EnterpriseServices;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.Runtime.InteropServices;
using System.Web.UI;
using Dalrivex.Charting.Design;

namespace Dalrivex.Charting
{
	/// <summary>
	///	Represents a grid of a view.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ConstructionEnabled(false)]
	public class GridProperties : LineProperties
	{
		#region Construction

		/// <summary>
		/// Both stripe objects are created here, so EvenStripes and OddStripes never return null.
		/// They start disabled, so a new grid draws no stripes until one set is enabled.
		/// </summary>
		public GridProperties()
		{
			m_Color = System.Drawing.Color.LightGray;
			m_nGridLineType = GridLineType.Major;
			m_pEvenStripeProps = new AreaProperties();
			m_pEvenStripeProps.Enabled = false;
			m_pOddStripeProps = new AreaProperties();
			m_pOddStripeProps.Enabled = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating the type of chart grid.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		Description("The type of chart grid.")
		]
		public GridLineType Type
		{
			get{ return m_nGridLineType; }
			set{ m_nGridLineType = value; }
		}
		
		/// <summary>
		/// Gets the properties of even stripes of chart grid.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of even stripes of chart grid.")
		]
		public AreaProperties EvenStripes
		{
			get{ return m_pEvenStripeProps; }
		}
		
		/// <summary>
		/// Gets the properties of odd stripes of chart grid.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of odd stripes of chart grid.")
		]
		public AreaProperties OddStripes
		{
			get{ return m_pOddStripeProps; }
		}
		
		#endregion
		
		#region Fields
		
		protected GridLineType	m_nGridLineType;
		protected AreaProperties m_pEvenStripeProps;
		protected AreaProperties m_pOddStripeProps;

		#endregion
	}

	/// <summary>
	/// Represents a displayed point, investment, or bar.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), TypeConverter(typeof(NoTitleExpandableObjectConverter))]
	public class ViewItemProperties : LineProperties
	{
		#region Construction

		/// <summary>
		/// Chains to index 0, so an item built without a place takes the first hue of the sequence.
		/// </summary>
		public ViewItemProperties() : this(0)
		{
		}

		/// <summary>
		/// Creates a view item in the colour of the given place: hues a golden angle apart.
		/// </summary>
		internal ViewItemProperties(int index)
		{
			// The hue in degrees, turned 137.5 per place and cut into six 60-degree sectors. A
			// non-negative index keeps h in [0, 6), and f is the position inside the sector. For
			// example, index 0 gives 210 / 60 = 3.5, which is sector 3 at f = 0.5, and index 1
			// gives 347.5 / 60 ≈ 5.79, which is sector 5.
			double h = (210 + index * 137.5) % 360 / 60, f = h - Math.Floor(h);
			// Brightness is fixed at 217 with a floor of 76. Across the sector q falls and t rises
			// between them, and the int cast truncates. At f = 0.5 both are (int)146.5 = 146.
			int k = (int)h, v = 217, p = 76, q = (int)(217 - 141 * f), t = (int)(76 + 141 * f);
			// Each array lists one channel for sectors 0 to 5, and k indexes it, so k must stay in
			// 0..5. Index 0 (k = 3) takes red p, green q and blue v, giving (76, 146, 217). Index
			// 1 (k = 5, q = 105) gives (217, 76, 105).
			m_Color = System.Drawing.Color.FromArgb(new int[] {v, q, p, p, t, v}[k], new int[] {t, v, v, q, p, p}[k], new int[] {p, p, t, v, v, q}[k]);
			m_nWidth = 2;
			// The fill starts with the line colour as both its primary and secondary colour, so
			// the fill matches the line until one of them is changed.
			m_pAreaProps = new AreaProperties();
			m_pAreaProps.Color = m_Color;
			m_pAreaProps.SecondaryColor = m_Color;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets object, which represent the filling of a view item.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The filling properties of a view item.")
		]
		public AreaProperties Area
		{
			get{ return m_pAreaProps; }
		}
		
		#endregion
		
		#region Fields
		
		protected AreaProperties m_pAreaProps;
		
		#endregion
	}
	
	/// <summary>
	///	Represents a view of a chart.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ConstructionEnabled(false)]
	public class ViewProperties : BaseProperties
	{
		#region Construction

		/// <summary>
		/// Every sub-object is created here and none has a setter. Callers therefore change them in
		/// place, never see null, and the designer persists them as inner properties.
		/// </summary>
		public ViewProperties()
		{
			m_pAnimationSettings = new ViewAnimationSettings();
			m_pVAxisProps = new AxisProperties();
			m_pHAxisProps = new AxisProperties();
			m_pVGridProps = new GridProperties();
			m_pHGridProps = new GridProperties();
			// Only the horizontal grid gets odd stripes by default, in the pale colour below. The
			// vertical grid keeps both stripe sets off.
			m_pHGridProps.OddStripes.Enabled = true;
			m_pHGridProps.OddStripes.Color = System.Drawing.Color.FromArgb(242, 244, 250);
			m_pItemLabelProps = new LabelProperties();
			m_pItemsCollection = new ViewItemsCollection();
			// Shows up to two decimals and drops trailing zeros: 2.5 shows as 2.5, 3 as 3 and
			// 1.234 as 1.23.
			m_pDecimalFormat = "0.##";
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// Gets or sets the properties of chart animation.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),

		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of chart animation.")
		]
		public ViewAnimationSettings Animation
		{
			get{ return m_pAnimationSettings; }
		}

		/// <summary>
		/// Gets an object, representing the vertical axis of the chart.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of the vertical axis of the chart.")
		]
		public AxisProperties VerticalAxis
		{
			get{ return m_pVAxisProps; }		
		}

		/// <summary>
		/// Gets an object, representing the horizontal axis of the chart.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of the horizontal axis of the chart.")
		]
		public AxisProperties HorizontalAxis
		{
			get{ return m_pHAxisProps;}
		}

		/// <summary>
		/// Gets an object, representing the vertical grid of the chart.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of the vertical grid of the chart.")
		]
		public GridProperties VerticalGrid
		{
			get{ return m_pVGridProps;}
		}
		
		/// <summary>
		/// Gets an object, representing the horizontal grid of the chart.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of the horizontal grid of the chart.")
		]
		public GridProperties HorizontalGrid
		{
			get{ return m_pHGridProps;}
		}

		/// <summary>
		/// Gets a collection of view items containing in the chart.
		/// </summary>
		[
		Browsable(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		Editor(typeof(ViewItemsCollectionEditor), typeof(UITypeEditor)),
		Description("The properties of view items.")
		]
		public ViewItemsCollection ViewItems
		{
			get{ return m_pItemsCollection;}
		}

		/// <summary>
		/// Gets an object, representing the chart item labels.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty), 
		TypeConverter(typeof(NoTitleExpandableObjectConverter)),
		Description("The properties of chart labels.")
		]
		public LabelProperties Labels
		{
			get{ return m_pItemLabelProps;}
		}		
		
		/// <summary>
		/// Gets or sets the numeric data interval(step), which is represented by a major tick.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		Description("The numeric data interval(step), which is represented by a major tick.")
		]
		public double NumAxisMajorUnits
		{
			get {return m_fNumAxisMajorUnits;}
			// The sign is dropped, so -5 is stored as 5 and the step is never negative. Until it
			// is set the value is 0.
			set {m_fNumAxisMajorUnits = Math.Abs(value);}
		}

		/// <summary>
		/// Gets or sets the number of minor ticks between two major ticks.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		Description("The number of minor ticks between two major ticks.")
		]
		public int NumAxisMinorUnits
		{
			get{ return m_nNumAxisMinorUnits;}
			// Negative counts are stored as positive. int.MinValue has no positive int, so
			// Math.Abs throws OverflowException for it.
			set{ m_nNumAxisMinorUnits = Math.Abs(value);}
		}

		/// <summary>
		/// Gets or sets the format-string for labels, representing numeric data.
		/// </summary>
		[
		Browsable(true),
		NotifyParentProperty(true),
		Description("The format string for labels, which represent numeric data.")
		]
		public string DecimalFormat
		{
			get{ return m_pDecimalFormat;}
			// There is no check here: any string, null included, is stored as given.
			set{ m_pDecimalFormat = value;}
		}

		#endregion

		#region Fields

		protected ViewAnimationSettings m_pAnimationSettings;
		protected AxisProperties m_pVAxisProps;	//vertical axis
		protected AxisProperties m_pHAxisProps;	//horizontal axis
		protected GridProperties m_pVGridProps;	//vertical grid
		protected GridProperties m_pHGridProps;	//horizontal grid
		protected LabelProperties m_pItemLabelProps;
		protected ViewItemsCollection m_pItemsCollection;
		protected string m_pDecimalFormat;
		protected double m_fNumAxisMajorUnits;
		protected int m_nNumAxisMinorUnits;

		#endregion		
	}

	#region Collections

	/// <summary>
	/// This type supports the Dalrivex.Charting infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public class ViewItemsCollection : IList
	{
		#region Construction

		/// <summary>
		/// Internal, so only this assembly creates instances. ViewProperties makes one in its
		/// constructor and never replaces it.
		/// </summary>
		internal ViewItemsCollection()
		{
			m_pItemsCollection = new ArrayList();
		}

		#endregion

		#region Implementation of IList

		/// <summary>
		/// Gets the System.Collections.IEnumerator that can iterate through the collection.
		/// </summary>
		public virtual IEnumerator GetEnumerator()
		{
			// Each call returns a fresh enumerator over this live collection, not a snapshot.
			return new ViewItemsEnumerator(this);	
		}

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		public virtual int Count 
		{ 
			get { return m_pItemsCollection.Count; } 
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
		/// </summary>
		public virtual bool IsSynchronized 
		{ 
			// Always false. SyncRoot hands out the inner ArrayList's lock object for callers that
			// lock themselves.
			get { return false; } 
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public virtual object SyncRoot 
		{ 
			get { return m_pItemsCollection.SyncRoot; }
		}

		/// <summary>
		/// Gets or sets the view item at the specified index.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("TypedItem")]
		public ViewItemProperties this[int index] 
		{	
			// Named TypedItem because the default name Item would make the compiler emit get_Item
			// and set_Item, which clash with the public methods of those names. The as cast never
			// yields null for a stored item, since only ViewItemProperties are let in.
			get {return get_Item(index) as ViewItemProperties;}
			set { set_Item(index, value);}
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional System.Array,
		/// starting at the specified index of the target array.
		/// </summary>
		public virtual void CopyTo(Array array, int index)
		{
			// The checks run in this order, and all of them come before any write, so a failed
			// check leaves the array untouched.
			if (array == null)
				throw new ArgumentNullException("array is a null reference.");
			if (index < 0)
				throw new ArgumentOutOfRangeException("index is less than zero.");
			if (array.Rank > 1)
				throw new ArgumentException("array is multidimensional.");
			// This runs before the room check, so even an empty collection throws when index
			// equals the array length, e.g. when copying into an empty array.
			if (index >= array.GetLength(0))
				throw new ArgumentException("index is equal to or greater than the length of array.");
			if (array.GetLength(0) - index < this.Count)
				throw new ArgumentException("The number of elements in the source is greater than the available space from index to the end of the destination array.");
			// The element type must accept a ViewItemProperties. Both object[] and
			// ViewItemProperties[] pass.
			if (!array.GetType().GetElementType().IsAssignableFrom(typeof(ViewItemProperties)))
				throw new InvalidCastException("The type of the source cannot be cast automatically to the type of the destination array.");

			// i counts up from 0 while n counts down the items left; item i lands at index + i.
			for (int i = 0, n = this.Count; n > 0; i++, n--)
			{
				array.SetValue(this[i], index + i);
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		public virtual bool IsFixedSize 
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public virtual bool IsReadOnly 
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		public virtual object get_Item(int index)
		{
			// Checked here so that the typed indexer, the IList indexer and the enumerator all
			// fail the same way on a bad index.
			if (index < 0 || index >= this.Count)
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			return this.m_pItemsCollection[index];
		}

		/// <summary>
		/// Sets the element at the specified index.
		/// </summary>
		public virtual void set_Item(int index, object obj)
		{	
			// Null is rejected first, so it raises ArgumentNullException rather than the type
			// error below. Replacing an item leaves Count unchanged.
			if (obj == null)
				throw new ArgumentNullException("obj is a null reference.");
			if (index < 0 || index >= this.Count)
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			if (!(obj is ViewItemProperties))
				throw new InvalidCastException("The type of the obj is not valid.");

			m_pItemsCollection[index] = obj;
		}

		/// <summary>
		/// Object-typed callers go through the same checks as the typed indexer.
		/// </summary>
		object IList.this[int index]
		{
			get { return get_Item(index); }
			set { set_Item(index, value); }
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		public virtual int Add(object value)	
		{
			// Refusing null and other types keeps every stored item a non-null ViewItemProperties.
			// Duplicates are not checked, so one instance can be added twice. The return value is
			// the new position from ArrayList.Add.
			if (value == null)
				throw new ArgumentNullException("value is a null reference.");
			if (!(value is ViewItemProperties))
				throw new InvalidCastException("The type of the value is not valid.");

			return m_pItemsCollection.Add(value);
		}
		
		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public virtual void Clear() 
		{
			m_pItemsCollection.Clear();
		}

		/// <summary>
		/// Determines whether a value is in the System.Collections.IList.
		/// </summary>
		public virtual bool Contains (object value) 
		{
			return (this.IndexOf(value) != -1);
		}
		
		/// <summary>
		/// Returns the index of a value in the collection.
		/// </summary>
		public virtual int IndexOf(object value) 
		{
			// A linear scan from the front, so the first match wins. Stored items are never null,
			// so calling Equals on them cannot throw.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Equals(value))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Inserts a value into the collection at the specified index.
		/// </summary>
		public virtual void Insert(int index, object value) 
		{
			// index may equal Count, which appends. Null fails the type check, so it raises
			// InvalidCastException here, not ArgumentNullException.
			if (index < 0 || index > this.Count)
				throw new ArgumentOutOfRangeException("index is not a valid index.");
			if (!(value is ViewItemProperties))
				throw new InvalidCastException("The type of the value is not valid.");

			m_pItemsCollection.Insert(index, value);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		public virtual void Remove(object value) 
		{
			// Only the first occurrence is removed; a value not in the collection is a silent
			// no-op.
			int index = this.IndexOf(value);
			if (index != -1)
				m_pItemsCollection.RemoveAt(index);
		}

		/// <summary>
		/// Removes the item at the specified index from the collection.
		/// </summary>
		public virtual void RemoveAt(int index) 
		{
			// This method does no check of its own, so a bad index raises
			// ArgumentOutOfRangeException from ArrayList.
			m_pItemsCollection.RemoveAt(index);
		}

		#endregion

		#region Fields

		private ArrayList m_pItemsCollection;

		#endregion
	}

	#endregion

	#region CollectionEnumerators

	/// <summary>
	/// This type supports the Dalrivex.Charting infrastructure and is not intended to be used directly from your code.
	/// </summary>
	internal class ViewItemsEnumerator : IEnumerator
	{
		#region Construction

		/// <summary>
		/// Starts before the first element, so Current is invalid until MoveNext returns true.
		/// </summary>
		public ViewItemsEnumerator(ViewItemsCollection collection)
		{
			this.m_pItemsCollection = collection;
			this.m_nIndex = -1;
		}

		#endregion

		#region Implementation of IEnumerator

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public virtual void Reset()
		{
			this.m_nIndex = -1;
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		public virtual bool MoveNext()
		{
			// There is no version check, so items added or removed during enumeration shift what
			// later steps see. Past the end it keeps returning false until Reset is called.
			m_nIndex++;
			return m_nIndex < m_pItemsCollection.Count;
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		public virtual object Current
		{
			get
			{
				// Reads through the typed indexer, so reading before MoveNext or after the end
				// throws ArgumentOutOfRangeException.
				return m_pItemsCollection[m_nIndex];
			}
		}

		#endregion

		#region Fields
		
		private ViewItemsCollection m_pItemsCollection;

		private int m_nIndex;

		#endregion
	}

	#endregion


}
