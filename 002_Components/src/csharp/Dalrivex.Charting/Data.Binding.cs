using System;
using System.Collections;

namespace Dalrivex.Charting {
	public partial class Data {
		internal void SetDimension(int categoriesCount, int seriesCount) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}

		internal void SetDataBinding(object dataSource, string dataMember) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}
	}

	internal partial class DataCollection {
		public void set_CategoriesItem(int index, DataCategoriesItem value) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}

		public void InsertCategory(int index, DataCategoriesItem value) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}

		public int AddSeries(DataSeriesItem value) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}

		public void set_SeriesItem(int index, DataSeriesItem value) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}

		public void InsertSeries(int index, DataSeriesItem value) {
			throw new NotImplementedException("Chart data: collections and data binding");
		}
	}
}
