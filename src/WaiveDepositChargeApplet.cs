/*
 * Drives a modal page for waiving a deposit charge. SetDefaultValues creates the deposit charge
 * component and stores it in CompList under one ID, and every later step fetches it from there. A
 * caller sets the key through InitView, which opens the page; InitialLoad then loads that charge
 * and puts the server date in the waived date box. OnChangeWaivedBy looks up the entered employee,
 * and OnSaveWaiveDepositCharge waives the charge with the comments, confirms and closes. Results
 * accumulate with +=, and steps guarded by IsSuccess are skipped after an earlier failure.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for WaiveDepositChargeApplet.
	/// </summary>
	public class WaiveDepositChargeApplet : ChildVisualApplet
	{

        /// <summary>
        /// These codes go into new Result(...) so an error result identifies which failure produced
        /// it.
        /// </summary>
        public struct AppletResultCodes
        {
            public const Int64 NULLComponent = 0;
            public const Int64 FAILEDOperation = 1;
            public const Int64 NULLControl = 2;
            public const Int64 NULLDepositChargeKey = 3;
            public static Int64 UNABLEToReadResourceFile = 4;
        }       
         

        private const string m_WAIVEDEPOSITCHARGEPage = "AccountInformationViewerWaiveDepositCharge.aspx";

        private const string m_WAIVEDATEEditbox = "ebWaivedDate";
        private const string m_WAIVEDBYNAMEEditbox = "ebWaivedByName";
        private const string m_DEPOSITCOMMENTSHTMLComments = "htDepositComments";

		private const int m_WIDTH = 650;
		private const int m_HEIGHT = 500;
        private const string m_PAGETITLE = "Waive Deposit Charge";

		private const string m_DEPOSITCHARGEMoniker = "Welririx.Billing.DepositCharge";
		private const string m_DEPOSITTRANSACTIONCOLLECTIONMoniker = "Welririx.Billing.DepositTransactionCollection";
		private const string m_LINEITEMMoniker = "Welririx.Billing.LineItem";

		/// <summary>
		/// This is the CompList ID for the deposit charge. InitView, InitialLoad, OnChangeWaivedBy
		/// and WaiveOff all fetch the charge by it, so it must stay the ID used in
		/// SetDefaultValues.
		/// </summary>
		private const string m_DEPOSITCHARGE = "DepositCharge";
        
        protected override string PageUrl
        {
            get
            {
                // For example, with PagePath "/Billing" this yields
                // "/Billing/AccountInformationViewerWaiveDepositCharge.aspx".
                return this.PagePath + "/" + m_WAIVEDEPOSITCHARGEPage;
            }
        }

        protected override Result SetDefaultValues()
        {
            Result results = Result.Success;

            // The base defaults run first, and the charge is created only if they succeed. If
            // NewComponent returns something that is not an IDepositCharge, the as-cast gives null
            // and nothing is added, yet the result stays successful, so the later null checks are
            // where this surfaces.
            results += base.SetDefaultValues();

            if (results.IsSuccess)
            {
                IDepositCharge depositCharge = NewComponent(m_DEPOSITCHARGEMoniker, this.CurrentUser) as IDepositCharge;
                if (null != depositCharge)
                {
                    this.CompList.Add(depositCharge, m_DEPOSITCHARGE);
                }
            }

            return results;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// The key is stored on the component before the modal page opens, so that InitialLoad
        /// loads this charge. If no component was registered, no window opens and a NULLComponent
        /// error is returned.
        /// </summary>
        public Result InitView(int p_objDepositChargeKey)
        {
            Result results = Result.Success;

            IDepositCharge depositCharge = this.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
            if (depositCharge != null)
            {
                depositCharge.DepositChargeKey = p_objDepositChargeKey;

                results += this.OpenModalWindow(this.PageUrl, m_WIDTH, m_HEIGHT, m_PAGETITLE);        
            }
            else
            {
                results += new Result(this,
                    AppletResultCodes.NULLComponent,
                    ResultSeverity.Error,
                    "NULL Deposit Charge in InitView().");
            }

            return results;
        }

        protected override Result InitialLoad()
        {
            Result results = Result.Success;

            // The charge is loaded only after the base load succeeds. With no component the load
            // is skipped silently, but the waived date is still set.
            results += base.InitialLoad();

            if (results.IsSuccess)
            {
                IDepositCharge depositCharge = this.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
                if (depositCharge != null)
                {
                    results += depositCharge.LoadByKey();
                }

                // Load Waived Date
                results += this.SetControlValue(m_WAIVEDATEEditbox, ServerApplication.GetDateNow());
            }

            return results;
        }

        public Result OnChangeWaivedBy()
        {
            Result results = Result.Success;

            bool validWaivedBy;

            IDepositCharge depositCharge = this.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
            if (depositCharge != null)
            {
                results += this.ValidateWaivedBy(depositCharge, out validWaivedBy);
            }

            return results;
        }

        public Result OnSaveWaiveDepositCharge()
        {
            Result results = Result.Success;

            // The comments control is found by partial ID match; the cast throws if the stored
            // value is neither a string nor null.
            string comments = (string)this.GetControlValueContaining(m_DEPOSITCOMMENTSHTMLComments);

            results += this.WaiveOff(comments);

            // The confirmation is shown only when the waive succeeded. Passing
            // NullDefault.StringDefault as the control ID makes DisplayMessage use a message box
            // rather than a field validation message, and the modal closes only if that box opened
            // without error.
            if (results.IsSuccess)
            {
                results += this.DisplayMessage("SavedDepositCharge", Welririx.Core.Business.NullDefault.StringDefault);
                if (results.IsSuccess)
                {
                    results += this.CloseModalView();	
                }
            }

            return results;
        }

        private Result WaiveOff(string p_sComments)
        {
            Result results = Result.Success;

            IDepositCharge depositCharge = this.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
            if (depositCharge != null)
            {
                depositCharge.Comments.Text = p_sComments;
                results += depositCharge.WaiveDepositCharge();
            }
            else
            {
                results += new Result(this,
                    AppletResultCodes.NULLComponent,
                    ResultSeverity.Error,
                    "NULL Deposit Charge Componenet in WaiveOff()");
            }

            return results;
        }

        private Result ValidateWaivedBy(IDepositCharge p_objDepositCharge, out bool p_bValidWaivedBy)
        {
            Result results = Result.Success;

            bool validWaivedBy = NullDefault.BoolDefault;

            // An empty employee ID skips the lookup entirely: no message is shown, the name box is
            // left as it is, and the flag stays at NullDefault.BoolDefault.
            if (p_objDepositCharge.WaivedBy.EmployeeID.Length > 0)
            {
                results += p_objDepositCharge.WaivedBy.LoadByID();
                if (results.IsSuccess)
                {
                    // A successful load can still report no data. In that case an
                    // InvalidEmployeeID validation message goes on the name box, and the box is
                    // cleared only if that message was added.
                    if (!results.IsNoDataFound)
                    {
                        validWaivedBy = true;
                        results += this.SetControlValueContaining(m_WAIVEDBYNAMEEditbox, p_objDepositCharge.WaivedBy.Name);
                    }
                    else
                    {
                        results += this.DisplayMessage("InvalidEmployeeID", m_WAIVEDBYNAMEEditbox);

                        if (results.IsSuccess)
                        {
                            results += this.SetControlValueContaining(m_WAIVEDBYNAMEEditbox, NullDefault.StringDefault);
                        }
                    }
                }
            }

            p_bValidWaivedBy = validWaivedBy;

            return results;
        }

        private Result DisplayMessage(string p_sMsgID, string p_sControlID)
        {
            Result results = Result.Success;

            if (ServerApplication.Strings != null)
            {
                string displayMessage = NullDefault.StringDefault;

                results += ServerApplication.Strings.LoadLocalString(ref displayMessage,
                                                                        this,
                                                                        p_sMsgID);

                // A failed lookup, or a missing or empty text, is reported as
                // UNABLEToReadResourceFile instead of being shown; if Strings is null, nothing
                // happens and success is returned.
                if (results.IsSuccess && displayMessage != null && displayMessage.Length > NullDefault.IntDefault)
                {
                    // Equals is called on p_sControlID, so it must not be null. The default string
                    // ID selects a warning box captioned with m_PAGETITLE, and any other ID
                    // attaches the text as a validation message to that control.
                    if (p_sControlID.Equals(NullDefault.StringDefault))
                    {
                        results += this.OpenMessageBox(displayMessage,
                                                        CmdShowMessageBox.MessageBoxType.Warning,
                                                        m_PAGETITLE);
                    }
                    else
                    {
                        results += this.Page.AddCommand(new CmdSetValidationMsg(p_sControlID, displayMessage));
                    }
                }
                else
                {
                    results += new Result(this,
                        AppletResultCodes.UNABLEToReadResourceFile,
                        ResultSeverity.Error,
                        "Unable to read resource file in DisplayMessage().");
                }
            }

            return results;
        }
    }
}
