/*
 * Runs the surety bond edit popup that is opened from the expiring bonds list. SetDefaultValues
 * places one SuretyBond component in CompList under "SuretyBond". InitView opens the modal page
 * and sets that component's account and bond keys. InitialLoad loads the bond by key and hooks the
 * contact container. OnSaveSuretyBond validates the bond and then updates or adds it. InitView,
 * InitialLoad and OnSaveSuretyBond all fetch the component from CompList and return a
 * NULLComponent error when it is missing, so SetDefaultValues must have registered it first.
 */
using System;
using System.Web;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;


namespace Welririx.Billing
{
    public class ManageSuretyBondApplet : ChildVisualApplet
    {
        #region Structures
        public struct AppletResultCodes
        {
            public const long NULLComponent = 0;
            public const long FAILEDLoad = 1;
        }
        #endregion Structures

        #region Constant Components
        /// <summary>
        /// The CompList key shared by SetDefaultValues, InitView, InitialLoad and OnSaveSuretyBond.
        /// </summary>
        private const string m_SURETYBOND = "SuretyBond";
        private const string m_ACCOUNT = "Account";
        #endregion Constant Components

        #region VR Monikers

        private const string m_SURETYBONDMoniker = "Welririx.Billing.SuretyBond";

        #endregion VR Monikers

        private const string m_MANAGESURETYBONDPage = "SuretyBondApplet/ManageSuretyBond.aspx";

        #region Fields

        #region ManageSuretyBond Page Properties

        private const string m_TITLEOFPAGE = "Surety Bond Popup";
        private const int m_WIDTH = 850;
        private const int m_HEIGHT = 600;
        #endregion ManageSuretyBond Page Properties

        #region Messages

        private const string m_SUCCESSFULSURETYBONDUPDATED = "SUCCESSFULSuretyBondUPDATED";
        private const string m_SUCCESSFULSURETYBONDADDED = "SUCCESSFULSuretyBondADDED";
        /// <summary>
        /// The message shown when the collected amount and the collected date do not agree; see
        /// ValidatePolicyCollected.
        /// </summary>
        private const string m_POLICYCOLLECTEDANDPOLICYCOLLECTEDON = "VALIDATESuretyBondControls";

        #endregion Messages

        #region Page Controls

        #endregion Page Controls

        #endregion Fields

        #region Properties

        #endregion Properties

        #region Protected Overrides
        protected override string PageUrl
        {
            get
            {
                // The page path is relative to PagePath and joined to it with a slash.
                return base.PagePath + "/" + m_MANAGESURETYBONDPage;
            }
        }
        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;

            l_Result += base.SetDefaultValues();

            //Get a SuretyBond component and add it to the compList
            if (l_Result.IsSuccess)
            {
                ISuretyBond l_objSuretyBond = this.NewComponent(m_SURETYBONDMoniker,
                                                                this.CurrentUser) as ISuretyBond;
                if (l_objSuretyBond != null)
                {
                    this.CompList.Add(l_objSuretyBond, m_SURETYBOND);
                }
            }
            return l_Result;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        #endregion Protected Overrides

        #region public Overrides

        /// <summary>
        /// Takes the keys in the order ExpiringSuretyBondApplet passes them, account first. The
        /// LoadByKey call in InitialLoad depends on the bond key stored here.
        /// </summary>
        public Result InitView(int p_iAccountKey, int p_iSuretyBondKey)
        {
            Result l_Result = Result.Success;

            if (l_Result.IsSuccess)
            {
                l_Result += this.OpenModalWindow(this.PageUrl, m_WIDTH, m_HEIGHT, m_TITLEOFPAGE);
            }

            ISuretyBond l_objSuretyBond = CompList.GetByID(m_SURETYBOND) as ISuretyBond;
            
            if (l_objSuretyBond != null)
            {
                // The account key goes through the bond's own Account object, so that object must
                // already exist on the component.
                l_objSuretyBond.Account.AccountKey = p_iAccountKey;
                l_objSuretyBond.SuretyBondKey = p_iSuretyBondKey;
            }
            else
            {
                l_Result += new Result(this,
                                        AppletResultCodes.NULLComponent,
                                        ResultSeverity.Error,
                                        "Unable to create SuretyBond object in InitView().");
            }

            return l_Result;
        }

        /// <summary>
        /// Loads the bond by the key InitView set. Only if that succeeds does it attach the
        /// PreRender handler that marks the contact fields as required. A missing contact container
        /// is skipped without an error.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;

            l_Result += base.InitialLoad();

            if (l_Result.IsSuccess)
            {
                ISuretyBond l_objSuretyBond = CompList.GetByID(m_SURETYBOND) as ISuretyBond;

                if (l_objSuretyBond != null)
                {
                    l_Result += l_objSuretyBond.LoadByKey();
                }
                else
                {
                    l_Result += new Result(this,
                                        AppletResultCodes.NULLComponent,
                                        ResultSeverity.Error,
                                        "Unable to create SuretyBond object in InitialLoad().");
                }
            }

            if (l_Result.IsSuccess)
            {
                //Find the container for contact usercontrol
                UserControlContainer l_UCCContact = this.FindControl("uccContact") as UserControlContainer;

                if (l_UCCContact != null)
                {
                   l_UCCContact.PreRender += new EventHandler(uccContact_PreRender);
                }
            }
            return l_Result;
        }

        #endregion public Overrides

        #region Actions

        /// <summary>
        /// Saves only when three things hold: the page controls validate, the child applets return
        /// a successful Result of Information severity, and neither bond rule fails. If the page
        /// controls do not validate, nothing happens and Success is returned.
        /// </summary>
        public Result OnSaveSuretyBond()
        {
            Result l_Result = Result.Success;

            if (base.ValidatePageControls())
            {
                l_Result += base.ValidateChildApplets();
                if (l_Result.IsSuccess && l_Result.Severity == ResultSeverity.Information)
                {
                    ISuretyBond l_objSuretyBond = CompList.GetByID(m_SURETYBOND) as ISuretyBond;

                    if (l_objSuretyBond != null)
                    {
                        bool l_bValidSuretyBond = NullDefault.BoolDefault;

                        // A validator sets the flag to true only when it finds a broken rule. The
                        // date rule runs only if the collected rule passed, so at most one rule
                        // message appears per save.
                        l_Result += ValidatePolicyCollected(l_objSuretyBond, ref l_bValidSuretyBond);

                        //validate other rules
                        if (l_Result.IsSuccess && !l_bValidSuretyBond)
                        {
                            l_Result += ValidatePolicyDates(l_objSuretyBond, ref l_bValidSuretyBond);
                        }

                        if (!l_bValidSuretyBond)
                        {
                            // A key above 1 is treated as an existing bond and updated; any other
                            // key adds a new bond. For example, key 57 updates and key 0 adds.
                            if (l_objSuretyBond.SuretyBondKey > 1)
                            {
                                l_Result += l_objSuretyBond.Update();
                                if (l_Result.IsSuccess)
                                    l_Result += DisplayMessage(m_SUCCESSFULSURETYBONDUPDATED, NullDefault.StringDefault);
                            }
                            else
                            {
                                l_Result += l_objSuretyBond.Add();
                                if (l_Result.IsSuccess)
                                    l_Result += DisplayMessage(m_SUCCESSFULSURETYBONDADDED, NullDefault.StringDefault);
                            }

                            // The popup closes only after a successful save and its message, and
                            // it passes the bond key to CloseModalView.
                            if (l_Result.IsSuccess)
                                l_Result += this.CloseModalView(l_objSuretyBond.SuretyBondKey);
                        }
                    }
                    else
                    {
                        l_Result += new Result(this,
                                                AppletResultCodes.NULLComponent,
                                                ResultSeverity.Error,
                                                "Unable to create SuretyBond object in OnSaveSuretyBond().");
                    }
                }
            }

            return l_Result;
        }

        public Result OnCloseSuretyBondPopup()
        {
            Result l_Result = Result.Success;

            // Closes the window without saving the component.
            l_Result += base.CloseWindow();

            return l_Result;
        }
        #endregion Actions

        #region Help Method

        /// <summary>
        /// This method displays a message to the user
        /// </summary>
        private Result DisplayMessage(string p_sMsgID, string p_ControlId)
        {
            Result l_Result = Result.Success;

            string l_strMessage = NullDefault.StringDefault;

            if (Strings != null)
            {
                l_Result += Strings.LoadLocalString(ref l_strMessage, this, p_sMsgID);
            }

            if (l_Result.IsSuccess && l_strMessage != null && l_strMessage.Length > 0)
            {
                // If the control ID is not empty, the text becomes that control's validation
                // message under the decorated name the page gives it; otherwise a message box
                // opens. ValidatePolicyDates uses the first route, for ebExpiryDate.
                if (p_ControlId.Length > 0)
                {
                    l_Result += base.Page.AddCommand(new Welririx.UI.Web.Controls.CmdSetValidationMsg(base.GetDecoratedName(p_ControlId),
                                                        l_strMessage));
                }
                else
                {
                    l_Result += OpenMessageBox(l_strMessage);
                }
            }

            return l_Result;
        }

        /// <summary>
        /// Requires the collected amount and the collected date to be given together. A CollectedOn
        /// equal to NullDefault.DateTimeDefault counts as no date. An amount of 150 with no date,
        /// or an amount of 0 with a date, sets the flag and shows the message. An amount of 0 with
        /// no date, or 150 with a date, passes.
        /// </summary>
        private Result ValidatePolicyCollected(ISuretyBond p_objSuretyBond, ref bool p_bInvalidSuretyBond)
        {
            Result l_Result = Result.Success;

            if ((p_objSuretyBond.CollectedAmount > 0 && p_objSuretyBond.CollectedOn == NullDefault.DateTimeDefault)
                || ((p_objSuretyBond.CollectedAmount == 0 && p_objSuretyBond.CollectedOn != NullDefault.DateTimeDefault)))
            {               
                p_bInvalidSuretyBond = true;
                l_Result += DisplayMessage(m_POLICYCOLLECTEDANDPOLICYCOLLECTEDON, NullDefault.StringDefault);
            }

            return l_Result;
        }

        /// <summary>
        /// The expiry date must be strictly after the effective date, so equal dates fail. For
        /// example, if both dates fall on the same day, the flag is set and INVALIDExpireDate is
        /// attached to ebExpiryDate.
        /// </summary>
        private Result ValidatePolicyDates(ISuretyBond p_objSuretyBond, ref bool p_bInvalidSuretyBond)
        {
            Result l_Result = Result.Success;

            if (p_objSuretyBond.ExpiryDate <= p_objSuretyBond.EffectiveDate)
            {
                p_bInvalidSuretyBond = true;
                l_Result += DisplayMessage("INVALIDExpireDate", "ebExpiryDate");
            }

            return l_Result;
        }

        /// <summary>
        /// Require all child controls that has word LastName on Binding
        /// and mark the Name label as required
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>        
        private void uccContact_PreRender(object sender, EventArgs args)
        {
            Result l_Result = Result.Success;

            if (sender is Control)
            {
                // This runs at PreRender, so the walk covers the container's controls as they were
                // built for this request.
                l_Result += this.FindChildContactControl((Control)sender);
            }
        }

        /// <summary>
        /// Walks the control tree depth-first, starting at the container. An EditBox whose Bind
        /// contains "LastName" becomes required; the match is case-sensitive and may be anywhere in
        /// the string, as in "Contact.LastName". A Label whose text is exactly "Name" gets the
        /// RequiredLabel style. Children are still visited after a match.
        /// </summary>
        private Result FindChildContactControl(Control p_ctrContact)
        {
            Result l_Result = Result.Success;

            if (p_ctrContact is EditBox)
            {
                EditBox l_EditBox = p_ctrContact as EditBox;

                if (l_EditBox.Bind.Contains("LastName"))
                {
                    l_EditBox.Required = true;
                }
            }
            else if (p_ctrContact is Welririx.UI.Web.Controls.Label)
            {
                Welririx.UI.Web.Controls.Label l_Label = p_ctrContact as Welririx.UI.Web.Controls.Label;

                if (l_Label.Text.Equals("Name"))
                {
                    l_Label.CssClass = "RequiredLabel";
                }
            }

            if (p_ctrContact.Controls.Count > 0)
            {
                foreach (System.Web.UI.Control l_ctrChild in p_ctrContact.Controls)
                {                    
                    l_Result += this.FindChildContactControl(l_ctrChild);
                    // Stops at the first child whose walk returns a failed Result.
                    if (!l_Result.IsSuccess)
                    {
                        break;
                    }
                }
            }

            return l_Result;



        }
        #endregion Help Method
    }
}
