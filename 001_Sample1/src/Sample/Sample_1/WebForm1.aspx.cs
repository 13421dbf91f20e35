/*
 * Builds a sales chart page from an Access database. On each load it reads the Sale table over an
 * OleDb connection, keeps the Product column plus a chosen range of the other columns for the
 * selected products, and binds the result to a FlashChart. The first request also fills the
 * product list and the From/To drop-downs from the table, and later postbacks reuse those entries.
 * After binding, the chart type comes from the chart-type drop-down and the radio buttons.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Dalrivex.Charting;

namespace Sample1
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListFrom { get; set; }
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListTo { get; set; }
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListChartType { get; set; }
        protected virtual System.Web.UI.WebControls.Button ButtonSubmit { get; set; }
        protected virtual System.Web.UI.WebControls.ListBox ListBoxProducts { get; set; }
        protected virtual Dalrivex.Charting.FlashChart FlashChart1 { get; set; }
        protected virtual System.Web.UI.WebControls.RadioButton RadioButtonAccumulated { get; set; }
        protected virtual System.Web.UI.WebControls.RadioButton RadiobuttonNormal { get; set; }
        protected virtual System.Web.UI.WebControls.RadioButton RadioButtonAccumulatedNorm { get; set; }

        public WebForm1()
        {
            // Page_Init and Page_Load are private, so these subscriptions are how the page
            // lifecycle reaches them.
            this.Init += new System.EventHandler(Page_Init);
            this.Load += new System.EventHandler(Page_Load);
        }

        #region Web Form Designer generated code
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
        }
        #endregion

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            FlashChart1.Heading.Text = "Incomes during 2002 year";

            // The Jet provider opens the .mdb file mapped from the site-relative path. The
            // adapters below open and close it as they fill, and the finally block closes it in
            // any case.
            System.Data.OleDb.OleDbConnection OleDbConnection1 = new
                System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath("db/sales.mdb") + ";");

            try
            {
                if (!IsPostBack)
                {
                    System.Data.DataTable sales = new DataTable();
                    new System.Data.OleDb.OleDbDataAdapter("SELECT * FROM Sale", OleDbConnection1).Fill(sales);
                    foreach (DataRow row in sales.Rows)
                        ListBoxProducts.Items.Add(row["Product"].ToString());
                    // Starts at 1 so column 0 stays out of the From/To lists; the query below
                    // always puts Product first on its own.
                    for (int i = 1; i < sales.Columns.Count; i++)
                    {
                        DropDownListFrom.Items.Add(sales.Columns[i].ColumnName);
                        DropDownListTo.Items.Add(sales.Columns[i].ColumnName);
                    }
                    // Defaults To to the last column so the initial range covers every listed
                    // column.
                    DropDownListTo.SelectedIndex = DropDownListTo.Items.Count - 1;
                }

                string columns = "Product";
                // The range is inclusive, so From=1 and To=2 add the second and third listed
                // columns. If From comes after To, only Product is queried.
                for (int i = DropDownListFrom.SelectedIndex; i <= DropDownListTo.SelectedIndex; i++)
                    columns += ", " + DropDownListFrom.Items[i].Text;

                string products = "";
                foreach (ListItem item in ListBoxProducts.Items)
                    if (item.Selected)
                        products += (products.Length == 0 ? "'" : ", '") + item.Text.Replace("'", "''") + "'";

                System.Data.DataTable dt = new DataTable();
                // With no product selected, the WHERE clause is dropped and every row is charted.
                new System.Data.OleDb.OleDbDataAdapter("SELECT " + columns + " FROM Sale" +
                    (products.Length == 0 ? "" : " WHERE Product IN (" + products + ")"), OleDbConnection1).Fill(dt);

                FlashChart1.DataSource = dt;
                FlashChart1.DataMember = "";
                FlashChart1.DataBind();
            }
            finally
            {
                OleDbConnection1.Close();
            }

            FlashChart1.Legend.Placement = LegendPlacement.Right;
            string charttype = DropDownListChartType.SelectedItem.Text;
            // The match is case-sensitive. A pie chart shows no legend and ignores the
            // accumulation radio buttons.
            if (String.Compare(charttype, "Pie", false) == 0)
            {
                FlashChart1.Legend.Placement = LegendPlacement.None;
                FlashChart1.Type = ChartType.Pie;
            }
            else if (RadioButtonAccumulated.Checked == true)
                FlashChart1.Type = (ChartType)Enum.Parse(typeof(ChartType), charttype + "Sum");
            else if (RadioButtonAccumulatedNorm.Checked == true)
                FlashChart1.Type = (ChartType)Enum.Parse(typeof(ChartType), charttype + "NormalizedSum");
            else
                FlashChart1.Type = (ChartType)Enum.Parse(typeof(ChartType), charttype);
        }
    }
}
