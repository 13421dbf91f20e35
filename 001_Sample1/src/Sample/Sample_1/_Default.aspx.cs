/*
 * Declares a page whose constructor subscribes Page_Init and Page_Load. Page_Init only calls the
 * empty InitializeComponent, and Page_Load does nothing.
 */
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
    public class _Default : System.Web.UI.Page
    {
        public _Default()
        {
            // Subscribing here is how the private Page_Init and Page_Load get invoked by the page
            // lifecycle.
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
        }
    }
}
