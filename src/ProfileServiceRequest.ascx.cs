/*
 * Code-behind for a user control that groups service request fields, labels and links; it adds no
 * behaviour beyond wiring an empty Load handler.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using System.Data.SqlClient;

namespace Welririx.Billing
{
	/// <summary>
    /// Service request profile control
    /// </summary>
      public class ProfileServiceRequest : System.Web.UI.UserControl
    {
          /// <summary>
          /// Protected control fields, bound by ASP.NET to the controls with matching IDs in the
          /// control's markup.
          /// </summary>
          protected Welririx.UI.Web.Controls.EditBox ebResolutionDate;
          protected Welririx.UI.Web.Controls.EditBox ebResolution;
          protected Welririx.UI.Web.Controls.EditBox ebRequestType;
          protected Welririx.UI.Web.Controls.Label lblLastServiceRequest;
          protected Welririx.UI.Web.Controls.TextTemplate ttReviewAllServiceRequestsLink;
          protected Welririx.UI.Web.Controls.Label label1;
          protected Welririx.UI.Web.Controls.TextTemplate ttCreateServiceRequest;
          protected Welririx.UI.Web.Controls.GroupArea gaServiceRequest;
        private void Page_Load(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place before the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // Required for Visual Designer support
            InitializeComponent();

            base.OnInit(e);
        }

        /// <summary>
        /// The initializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
