/*
 * Fills the chart data in one of two ways: with empty categories and series of given counts, or
 * from a bound data source read row by row. DataCollection adds inserting and replacing of
 * categories and series. Inserting a category also widens every series at that index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Dalrivex.Charting {
	public partial class Data {
		internal void SetDimension(int categoriesCount, int seriesCount) {
			int i;
			// Both lists are cleared first, so the counts replace the old dimensions rather than
			// adding to them.
			m_Series.Clear();
			m_Categories.Clear();
			for (i = 0; i < categoriesCount; i += 1) {
				m_Categories.Add(new DataCategoriesItem());
			}
			for (i = 0; i < seriesCount; i += 1) {
				m_Series.Add(new DataSeriesItem());
			}
		}

		/// <summary>
		/// Replaces the data with the rows of a DataTable, DataSet (the table named by dataMember, or its first table),
		/// DataView, IDataReader or IListSource: each row is a category captioned by its first non-numeric column
		/// (its number when there is none), each numeric column a series captioned by the column name.
		/// </summary>
		internal void SetDataBinding(object dataSource, string dataMember) {
			Clear();
			DataSet set = dataSource as DataSet;
			if (set != null) {
				// A null or empty dataMember takes the first table. An unknown name yields null
				// from Tables, which ends the method at the reader check.
				dataSource = (dataMember == null || dataMember.Length == 0) ? set.Tables[0] : set.Tables[dataMember];
			}
			// A DataTable is an IListSource whose list is its DataView, so a table flows on
			// through the next step into a reader.
			IListSource source = dataSource as IListSource;
			if (source != null) {
				dataSource = source.GetList();
			}
			DataView view = dataSource as DataView;
			if (view != null) {
				dataSource = view.ToTable().CreateDataReader();
			}
			IDataReader reader = dataSource as IDataReader;
			if (reader == null) {
				return;
			}

			int i, nCaptionColumn = -1;
			ArrayList columns = new ArrayList();
			for (i = 0; i < reader.FieldCount; i += 1) {
				TypeCode code = Type.GetTypeCode(reader.GetFieldType(i));
				// TypeCode values SByte through Decimal are exactly the integer, floating and
				// decimal types, so only those columns become series. The first column of any
				// other type, such as String or DateTime, captions the categories.
				if (code >= TypeCode.SByte && code <= TypeCode.Decimal) {
					columns.Add(i);
					m_Series.Add(new DataSeriesItem(reader.GetName(i), new double[0]));
				} else if (nCaptionColumn < 0) {
					nCaptionColumn = i;
				}
			}
			while (reader.Read()) {
				DataCategoriesItem category = new DataCategoriesItem();
				// Without a caption column, rows are numbered from 1, so the third row gets "3".
				category.Caption = (nCaptionColumn < 0) ? (m_Categories.Count + 1).ToString() : Convert.ToString(reader.GetValue(nCaptionColumn));
				int index = m_Categories.Add(category);
				for (i = 0; i < columns.Count; i += 1) {
					object value = reader.GetValue((int)columns[i]);
					// Entry i of columns belongs to series i, because both were added in the same
					// order in the column loop. A DBNull cell counts as 0.0.
					m_Series[i].Values[index] = (value is DBNull) ? 0.0 : Convert.ToDouble(value);
				}
			}
		}
	}

	internal partial class DataCollection {
		public void set_CategoriesItem(int index, DataCategoriesItem value) {
			m_pCategoriesItems[index] = value;
		}

		public void InsertCategory(int index, DataCategoriesItem value) {
			m_pCategoriesItems.Insert(index, value);
			int i = m_pSeriesItems.Count;
			// The series are walked from the last down, and each one is told of the new position
			// through IncreaseDimension.
			while (i > 0) {
				i--;
				((DataSeriesItem)m_pSeriesItems[i]).IncreaseDimension(index);
			}
		}

		public int AddSeries(DataSeriesItem value) {
			return m_pSeriesItems.Add(value);
		}

		public void set_SeriesItem(int index, DataSeriesItem value) {
			m_pSeriesItems[index] = value;
		}

		public void InsertSeries(int index, DataSeriesItem value) {
			// Unlike InsertCategory, this only places the item and leaves the categories
			// untouched.
			m_pSeriesItems.Insert(index, value);
		}
	}
}
