/*
 * Checks that binding a FlashChart to tables, data sets, views, readers and list sources fills its
 * Data with the same categories and series. It also checks that rendering from a table or from a
 * reader gives identical movie bytes, that the category and series collections keep each series'
 * values lined up with the categories, and that both collections reject bad arguments. Charts are
 * made through Chart, which binds at once, and results are read back through Data or from the
 * movie file written to the temp folder.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace Dalrivex.Charting.Tests
{
	public class DataTests
	{
		/// <summary>
		/// ContainsListCollection is false, so by the IListSource contract the view returned by
		/// GetList is the list itself, not a list of lists.
		/// </summary>
		class ListSource : IListSource
		{
			public DataTable Table;
			public bool ContainsListCollection { get { return false; } }
			public IList GetList() { return Table.DefaultView; }
		}

		/// <summary>
		/// The ID sets the movie's file name: DataTableAndDataReaderDrawTheSameMovie reads
		/// datatests.swf from the temp folder after rendering.
		/// </summary>
		static FlashChart Chart(object source, string member)
		{
			FlashChart chart = new FlashChart { ID = "datatests", Width = Unit.Pixel(400), Height = Unit.Pixel(300), DataSource = source, DataMember = member };
			chart.DataBind();
			return chart;
		}

		/// <summary>
		/// Two text columns and two numeric ones of different types, plus a null cell. The tests
		/// expect Product as the categories and Note to be skipped. They expect 1Q2002 and 2Q2002
		/// as the series, with the int column read as doubles and the DBNull read as 0.
		/// </summary>
		static DataTable Sales()
		{
			DataTable t = new DataTable("Sales");
			t.Columns.Add("Product", typeof(string));
			t.Columns.Add("1Q2002", typeof(double));
			t.Columns.Add("Note", typeof(string));
			t.Columns.Add("2Q2002", typeof(int));
			t.Rows.Add("Apples", 10.5, "x", 20);
			t.Rows.Add("Pears", DBNull.Value, "y", 5);
			return t;
		}

		static string[] Captions(ArrayList list) { return list.Cast<string>().ToArray(); }

		static DataCategoriesItem Category(string caption) { return new DataCategoriesItem { Caption = caption }; }

		[Fact]
		public void EachKindOfSourceGivesProductsAsCategoriesAndNumericColumnsAsSeries()
		{
			// Sales is the second table here, so only the member name "Sales" can pick it. In the
			// next set it is first, so the empty member picks it as the first table.
			DataSet named = new DataSet(); named.Tables.Add(new DataTable("Other")); named.Tables.Add(Sales());
			DataSet first = new DataSet(); first.Tables.Add(Sales()); first.Tables.Add(new DataTable("Other"));
			object[][] sources = {
				new object[] { Sales(), "" },
				new object[] { named, "Sales" },
				new object[] { first, "" },
				new object[] { new DataView(Sales()), null },
				new object[] { Sales().CreateDataReader(), "" },
				new object[] { new ListSource { Table = Sales() }, "" },
			};
			foreach (object[] s in sources)
			{
				Data d = Chart(s[0], (string)s[1]).Data;
				Assert.Equal(new[] { "Apples", "Pears" }, Captions(d.DataCategories.Captions));
				Assert.Equal(new[] { "1Q2002", "2Q2002" }, Captions(d.DataSeries.Captions));
				Assert.Equal(new[] { 10.5, 0 }, d.DataSeries[0].Values);
				Assert.Equal(new[] { 20.0, 5 }, d.DataSeries[1].Values);
			}
			// a source given by a binding expression, which the page sets as the chart binds
			FlashChart bound = new FlashChart();
			// The handler sets the source while DataBind raises DataBinding, so the chart reads
			// DataSource only after that event.
			bound.DataBinding += delegate { bound.DataSource = Sales(); };
			bound.DataBind();
			Assert.Equal(new[] { "Apples", "Pears" }, Captions(bound.Data.DataCategories.Captions));
		}

		[Fact]
		public void DataTableAndDataReaderDrawTheSameMovie()
		{
			byte[][] movies = new byte[2][];
			// A data reader can be read only once, so each source gets its own chart. Both charts
			// share the ID and overwrite the same file, which is read back right after each
			// render.
			object[] sources = { Sales(), Sales().CreateDataReader() };
			for (int i = 0; i < 2; i++)
			{
				FlashChart chart = Chart(sources[i], "");
				chart.RenderControl(new HtmlTextWriter(new StringWriter()));
				movies[i] = File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "datatests.swf"));
			}
			Assert.Equal(movies[0], movies[1]);
		}

		[Fact]
		public void RowsWithoutTextAreNumberedRebindingReplacesAndNullClears()
		{
			DataTable t = new DataTable();
			t.Columns.Add("A", typeof(decimal));
			t.Rows.Add(1m); t.Rows.Add(2m);
			FlashChart c = Chart(Sales(), "");
			c.DataSource = t;
			// Binding again replaces the Sales data rather than adding to it. This table has no
			// text column, so its rows are numbered from 1.
			c.DataBind();
			Data d = c.Data;
			Assert.Equal(new[] { "1", "2" }, Captions(d.DataCategories.Captions));
			Assert.Equal(new[] { "A" }, Captions(d.DataSeries.Captions));
			Assert.Equal(new[] { 1.0, 2 }, d.DataSeries[0].Values);

			c.DataSource = null;
			// d was fetched before this bind, so the assertions show that a null source empties
			// the same Data object in place.
			c.DataBind();
			Assert.Equal(0, d.DataCategories.Count);
			Assert.Equal(0, d.DataSeries.Count);
		}

		[Fact]
		public void SeriesValuesFollowCategories()
		{
			Data d = new FlashChart().Data;
			d.DataCategories.Add(Category("A"));
			d.DataCategories.Add(Category("B"));
			// A series with no values gets one zero per category, here two. Values given in the
			// constructor or through Values are kept.
			d.DataSeries.Add(new DataSeriesItem { Caption = "zeros" });
			d.DataSeries.Insert(0, new DataSeriesItem("S", new[] { 1.0, 2 }));
			d.DataSeries.Add(new DataSeriesItem { Caption = "markup", Values = new[] { 3.0, 4 } });
			Assert.Equal(new[] { 0.0, 0 }, d.DataSeries[1].Values);
			Assert.Equal(new[] { 3.0, 4 }, d.DataSeries[2].Values);

			// Inserting a category inserts a 0 at that index in every series: S goes from 1, 2 to
			// 1, 0, 2. Removing category 0 then drops S's first value, leaving 0, 2.
			d.DataCategories.Insert(1, Category("X"));
			Assert.Equal(new[] { 1.0, 0, 2 }, d.DataSeries[0].Values);
			Assert.Equal(new[] { 3.0, 0, 4 }, d.DataSeries[2].Values);
			d.DataCategories.RemoveAt(0);
			Assert.Equal(new[] { 0.0, 2 }, d.DataSeries[0].Values);
			Assert.Equal(new[] { "X", "B" }, Captions(d.DataCategories.Captions));

			d.DataCategories[0] = Category("Y");
			d.DataCategories.set_Item(1, Category("Z"));
			d.DataSeries[1] = new DataSeriesItem("T", new[] { 5.0, 6 });
			d.DataSeries.Remove(d.DataSeries[2]);
			Assert.Equal(new[] { "Y", "Z" }, Captions(d.DataCategories.Captions));
			Assert.Equal(new[] { "S", "T" }, Captions(d.DataSeries.Captions));

			// Clearing the series leaves the categories untouched; Data.Clear then empties both
			// collections.
			d.DataSeries.Clear();
			Assert.Equal(2, d.DataCategories.Count);
			d.DataSeries.Add(new DataSeriesItem());
			d.Clear();
			Assert.Equal(0, d.DataCategories.Count + d.DataSeries.Count);
		}

		[Fact]
		public void CollectionsRejectNullWrongTypeAndBadIndex()
		{
			Data d = new FlashChart().Data;
			d.DataCategories.Add(Category("A"));
			d.DataSeries.Add(new DataSeriesItem());
			// Both collections are checked through the non-generic IList. Null gives
			// ArgumentNullException and a string gives InvalidCastException. With one item, any
			// index but 0 is out of range, as is Insert at 2.
			foreach (IList list in new IList[] { d.DataCategories, d.DataSeries })
			{
				Assert.Throws<ArgumentNullException>(() => list.Add(null));
				Assert.Throws<ArgumentNullException>(() => list[0] = null);
				Assert.Throws<InvalidCastException>(() => list.Add("x"));
				Assert.Throws<InvalidCastException>(() => list.Insert(0, "x"));
				Assert.Throws<InvalidCastException>(() => list[0] = "x");
				Assert.Throws<ArgumentOutOfRangeException>(() => list[1]);
				Assert.Throws<ArgumentOutOfRangeException>(() => list[-1] = list[0]);
				Assert.Throws<ArgumentOutOfRangeException>(() => list.Insert(2, list[0]));
				Assert.Throws<ArgumentOutOfRangeException>(() => list.RemoveAt(1));
			}
			Assert.Throws<ArgumentOutOfRangeException>(() => d.DataCategories[1] = Category("B"));
			Assert.Throws<ArgumentNullException>(() => d.DataSeries[0] = null);
		}
	}
}
