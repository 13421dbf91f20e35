/*
 * Each time the page loads, including postbacks, it reads per-product quarterly sales from an
 * Access database through OLE DB into a DataTable. It binds that one table to both a chart control
 * and a data grid, then sets the chart from the form's current selections. The constructor hooks
 * Page_Init and Page_Load, and Init fires before Load. Page_Load first sets defaults: heading,
 * legend on the right, and grow-sequential animation. The chart-type drop-down and radio buttons
 * then pick the chart type, three more drop-downs set series, label and axis animation, and a
 * check box turns value labels on or off.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalrivex.Charting;

namespace Sample1
{
    /// <summary>
    /// Code-behind page whose only behaviour is the two event handlers below; all chart settings
    /// are rebuilt on each request rather than kept between postbacks.
    /// </summary>
    public class WebForm2 : System.Web.UI.Page
    {
        /// <summary>
        /// Controls of the page; the radio buttons, drop-downs and check box are read on every load
        /// to choose chart settings, and the chart and grid receive the queried data.
        /// </summary>
        protected virtual System.Web.UI.WebControls.DataGrid DataGrid1 { get; set; }
        protected virtual System.Web.UI.WebControls.RadioButton RadioButtonNormal { get; set; }
        protected virtual System.Web.UI.WebControls.Button ButtonSubmit { get; set; }
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListHAxisAnimation { get; set; }
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListVAxisAnimation { get; set; }
        protected virtual Dalrivex.Charting.FlashChart Flashchart1 { get; set; }
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListChartAnimation { get; set; }
        protected virtual System.Web.UI.WebControls.CheckBox CheckBoxChartLabels { get; set; }
        protected virtual System.Web.UI.WebControls.RadioButton RadioButtonAccumulatedNorm { get; set; }
        protected virtual System.Web.UI.WebControls.DropDownList DropDownListChartType { get; set; }
        protected virtual System.Web.UI.WebControls.RadioButton RadioButtonAccumulated { get; set; }

        /// <summary>
        /// Both handlers are private and hooked here, so they run through these subscriptions; Init
        /// fires before Load.
        /// </summary>
        public WebForm2()
        {
            this.Init += new System.EventHandler(Page_Init);
            this.Load += new System.EventHandler(Page_Load);
        }

        #region Web Form Designer generated code
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Runs before Page_Load and only calls the empty designer method, so it sets no state that
        /// Page_Load depends on.
        /// </summary>
        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }

        /// <summary>
        /// Has no IsPostBack check, so the database is queried and both controls are rebound on
        /// every request, including each submit.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            Flashchart1.Heading.Text = "Incomes during 2002 year";

            System.Data.OleDb.OleDbDataAdapter OleDbDataAdapter1;
            System.Data.OleDb.OleDbConnection OleDbConnection1 = new
                System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath("db/sales.mdb") + ";");

            // The aliases rename the quarter columns to names such as 1Q2002, and these become the
            // DataTable column names that the chart and grid receive.
            OleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter("SELECT Product, FirstQ2002 As [1Q2002], SecondQ2002 As [2Q2002], ThirdQ2002 As [3Q2002], FourthQ2002 As [4Q2002]" +
                "FROM Sale", OleDbConnection1);

            // The finally block closes the connection whether Fill or either DataBind throws or
            // succeeds.
            try
            {
                System.Data.DataTable dt = new DataTable();
                OleDbDataAdapter1.Fill(dt);

                // The same DataTable instance is bound to the chart and then to the grid, so both
                // show the same rows.
                Flashchart1.DataSource = dt;
                Flashchart1.DataMember = "";
                Flashchart1.DataBind();

                DataGrid1.DataSource = dt;
                DataGrid1.DataMember = "";
                DataGrid1.DataBind();
            }
            finally
            {
                OleDbConnection1.Close();
            }

            // These are defaults that later steps may overwrite: the legend placement changes only
            // for Pie, and the view animation changes only when the animation drop-down text
            // matches one of its seven options.
            Flashchart1.Legend.Placement = LegendPlacement.Right;
            Flashchart1.View.Animation.Type = ViewAnimation.GrowSequential;
            string axisanim, vaxisanim;

            // String.Compare with false is case-sensitive, so the item text must match exactly; if
            // no branch matches, the chart type keeps the value it already had.
            string charttype = DropDownListChartType.SelectedItem.Text;
            if (String.Compare(charttype, "Column", false) == 0)
            {
                // The radio buttons are tested in the order Normal, Accumulated, AccumulatedNorm,
                // and the first checked one wins; if none is checked the type is left unchanged.
                // For example, Row with Accumulated checked gives ChartType.RowSum.
                if (RadioButtonNormal.Checked == true)
                    Flashchart1.Type = ChartType.Column;
                else
                    if (RadioButtonAccumulated.Checked == true)
                        Flashchart1.Type = ChartType.ColumnSum;
                    else
                        if (RadioButtonAccumulatedNorm.Checked == true)
                            Flashchart1.Type = ChartType.ColumnNormalizedSum;
            }
            else
                if (String.Compare(charttype, "Row", false) == 0)
            {
                if (RadioButtonNormal.Checked == true)
                    Flashchart1.Type = ChartType.Row;
                else
                    if (RadioButtonAccumulated.Checked == true)
                        Flashchart1.Type = ChartType.RowSum;
                    else
                        if (RadioButtonAccumulatedNorm.Checked == true)
                            Flashchart1.Type = ChartType.RowNormalizedSum;
            }
            else
                if (String.Compare(charttype, "Line", false) == 0)
            {
                if (RadioButtonNormal.Checked == true)
                    Flashchart1.Type = ChartType.Line;
                else
                    if (RadioButtonAccumulated.Checked == true)
                        Flashchart1.Type = ChartType.LineSum;
                    else
                        if (RadioButtonAccumulatedNorm.Checked == true)
                            Flashchart1.Type = ChartType.LineNormalizedSum;
            }
            else
                if (String.Compare(charttype, "Area", false) == 0)
            {
                if (RadioButtonNormal.Checked == true)
                    Flashchart1.Type = ChartType.Area;
                else
                    if (RadioButtonAccumulated.Checked == true)
                        Flashchart1.Type = ChartType.AreaSum;
                    else
                        if (RadioButtonAccumulatedNorm.Checked == true)
                            Flashchart1.Type = ChartType.AreaNormalizedSum;
            }
            else
                if (String.Compare(charttype, "Pie", false) == 0)
            {
                // Pie ignores the radio buttons and hides the legend, which overrides the Right
                // placement set above.
                Flashchart1.Legend.Placement = LegendPlacement.None;
                Flashchart1.Type = ChartType.Pie;
            }

            // Each option sets the series animation and the chart label animation as a pair. For
            // example, Grow sequential gives GrowSequential with AppearForward labels. Text that
            // matches no option keeps GrowSequential from above and leaves label animation
            // unchanged.
            string chartanimtype = DropDownListChartAnimation.SelectedItem.Text;

            if (String.Compare(chartanimtype, "No animation", false) == 0)
            {
                Flashchart1.View.Animation.Type = ViewAnimation.NoAnimation;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.NoAnimation;
            }
            else if (String.Compare(chartanimtype, "Appear together", false) == 0)
            {
                Flashchart1.View.Animation.Type = ViewAnimation.AppearTogether;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.Appear;
            }
            else if (String.Compare(chartanimtype, "Appear sequential", false) == 0)
            {
                Flashchart1.View.Animation.Type = ViewAnimation.AppearSequential;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.AppearForward;
            }
            else if (String.Compare(chartanimtype, "Grow together", false) == 0)
            {
                Flashchart1.View.Animation.Type = ViewAnimation.GrowTogether;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.Appear;
            }
            else if (String.Compare(chartanimtype, "Grow sequential", false) == 0)
            {
                Flashchart1.View.Animation.Type = ViewAnimation.GrowSequential;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.AppearForward;
            }
            else if (String.Compare(chartanimtype, "Lines draw together", false) == 0)
            {
                // The two line-draw options turn label animation off rather than pairing it with
                // the series animation.
                Flashchart1.View.Animation.Type = ViewAnimation.LineDrawTogether;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.NoAnimation;
            }
            else if (String.Compare(chartanimtype, "Lines draw sequential", false) == 0)
            {
                Flashchart1.View.Animation.Type = ViewAnimation.LineDrawSequential;
                Flashchart1.View.Labels.Animation.Type = LabelsAnimation.NoAnimation;
            }

            // Unlike the other options, No animation sets only the axis animation and leaves the
            // horizontal axis label animation at its prior value; text that matches no option
            // changes neither.
            axisanim = DropDownListHAxisAnimation.SelectedItem.Text;

            if (String.Compare(axisanim, "No animation", false) == 0)
                Flashchart1.View.HorizontalAxis.Animation.Type = AxisAnimation.NoAnimation;
            else if (String.Compare(axisanim, "Appear", false) == 0)
            {
                Flashchart1.View.HorizontalAxis.Animation.Type = AxisAnimation.Appear;
                Flashchart1.View.HorizontalAxis.Labels.Animation.Type = LabelsAnimation.Appear;
            }
            else if (String.Compare(axisanim, "Middle draw", false) == 0)
            {
                Flashchart1.View.HorizontalAxis.Animation.Type = AxisAnimation.MiddleDraw;
                Flashchart1.View.HorizontalAxis.Labels.Animation.Type = LabelsAnimation.Appear;
            }
            else if (String.Compare(axisanim, "Slide forward", false) == 0)
            {
                // Slide forward pairs with AppearForward labels and Slide backward with
                // AppearBackward, so the labels follow the direction of the axis slide.
                Flashchart1.View.HorizontalAxis.Animation.Type = AxisAnimation.SlideForward;
                Flashchart1.View.HorizontalAxis.Labels.Animation.Type = LabelsAnimation.AppearForward;
            }
            else if (String.Compare(axisanim, "Slide backward", false) == 0)
            {
                Flashchart1.View.HorizontalAxis.Animation.Type = AxisAnimation.SlideBackward;
                Flashchart1.View.HorizontalAxis.Labels.Animation.Type = LabelsAnimation.AppearBackward;
            }

            // Uses the same text-to-animation mapping as the horizontal axis, applied to the
            // vertical axis and its labels, with the same one-setting No animation branch.
            vaxisanim = DropDownListVAxisAnimation.SelectedItem.Text;

            if (String.Compare(vaxisanim, "No animation", false) == 0)
                Flashchart1.View.VerticalAxis.Animation.Type = AxisAnimation.NoAnimation;
            else if (String.Compare(vaxisanim, "Appear", false) == 0)
            {
                Flashchart1.View.VerticalAxis.Animation.Type = AxisAnimation.Appear;
                Flashchart1.View.VerticalAxis.Labels.Animation.Type = LabelsAnimation.Appear;
            }
            else if (String.Compare(vaxisanim, "Middle draw", false) == 0)
            {
                Flashchart1.View.VerticalAxis.Animation.Type = AxisAnimation.MiddleDraw;
                Flashchart1.View.VerticalAxis.Labels.Animation.Type = LabelsAnimation.Appear;
            }
            else if (String.Compare(vaxisanim, "Slide forward", false) == 0)
            {
                Flashchart1.View.VerticalAxis.Animation.Type = AxisAnimation.SlideForward;
                Flashchart1.View.VerticalAxis.Labels.Animation.Type = LabelsAnimation.AppearForward;
            }
            else if (String.Compare(vaxisanim, "Slide backward", false) == 0)
            {
                Flashchart1.View.VerticalAxis.Animation.Type = AxisAnimation.SlideBackward;
                Flashchart1.View.VerticalAxis.Labels.Animation.Type = LabelsAnimation.AppearBackward;
            }

            // Runs last and unconditionally, so whether value labels show depends only on the
            // check box, whatever label animation was chosen above.
            Flashchart1.View.Labels.Enabled = CheckBoxChartLabels.Checked;
        }
    }
}
