using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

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
    }
}
