/*
 * Builds the account status panel of the account viewer applet. It is a titled, bordered container
 * whose children are bulleted text templates, each holding a status label and optional clickable
 * action labels. The method first raises a per-applet section counter kept in state and uses it to
 * pick the container's title colour. It then covers the account's occupancy and lifecycle status,
 * direct debit, the bill/notice and assignment links, transfer links, class, credit, the exemption
 * and preselection markers, cycle/route, the checks text and credit ratings. Each widget lands
 * under whatever container was last named by SetParent, so every Add call depends on the SetParent
 * just before it. One Result collects all outcomes, and most steps run only while it is still
 * successful.
 */
using System;


using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Resources;
using Welririx.MeterManagement.Water;

namespace Welririx.Billing
{
    /// <summary>
    /// Applet for displaying information about a account.  This component does not
    /// allow for editing information about the assets.
    /// </summary>
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
        /// <summary>
        /// Returns the combined Result of every widget added. A null account yields a critical
        /// result and no status widgets. The state values "SectionPosition" and SVClosedAccount
        /// must already hold an Int32 and a Boolean, because both are unboxed directly; a missing
        /// or differently typed value throws instead of producing a failed Result.
        /// </summary>
        private Result RenderAccountStatus(DynamicGUI p_objDynamicGUI, IAccount oAccount)
        {
            // Starts as success so that later += merges and IsSuccess checks begin from a clean
            // state.
            Result res = Result.Success;
            // Unboxing cast: a null or non-Int32 state value throws here rather than defaulting to
            // zero.
            int nPos = (Int32)GetStateValue("SectionPosition");

            // The counter is raised and saved before any rendering, so each section drawn after
            // this one reads the new value. For example, a stored 2 makes this panel use 3, and
            // the next section starts from 3.
            nPos = nPos+1;
            SaveStateValue("SectionPosition", nPos);

            //Create the top level status container which outlines the border.
            ColorGroupArea gaAccountStatus = new ipsTilePanelItem();
            // Every later SetParent("gaAccountStatus") refers to this ID. Renaming it means
            // changing all of those calls, or children will be attached elsewhere.
            gaAccountStatus.ID = "gaAccountStatus";
            gaAccountStatus.Title = m_Account;
            gaAccountStatus.FollowsRightEdge = true;
            gaAccountStatus.IconUrl = "accounts";
            // The section position is cast straight to the TitleBarColor enum. Position 3 selects
            // whichever member has value 3; C# does not range-check the cast, so a position with
            // no matching member still yields an (unnamed) enum value.
            gaAccountStatus.TitleColor = (ColorGroupArea.TitleBarColor)nPos;

            // If the container cannot be added, the IsSuccess check below skips all content and
            // the failure is returned.
            res += p_objDynamicGUI.AddColorGroupArea(gaAccountStatus);

            ///Create text describing the status of the account.

            p_objDynamicGUI.SetParent("gaAccountStatus");

            //Determine if the account status can be changed to closed.
            //If the account is closed...is meter for this account active...then cannot modify anything.
            bool bAllowUpdate = !(Boolean)GetStateValue(SVClosedAccount) && base.CurrentUser.HasAccess(accid_ManageAccount_Update);
            // bAllowUpdate, computed just above, is used only by the unapplied-credit section
            // further down. The other sections re-read the closed flag and update access
            // themselves.
            if (res.IsSuccess)
            {
                // sAnchorText is reused as the label text of nearly every bullet. Each branch
                // overwrites it before its AddLabel call.
                string sAnchorText = string.Empty;
                // A null account skips straight to the critical result in the else branch at the
                // bottom.
                if (oAccount != null)
                {
                    // An occupant equal to the default string is treated as "no occupant". That
                    // path shows only a voided line, or an opened line plus an optional closed
                    // line, with no move-in/move-out details or modify/cancel links.
                    if (oAccount.Occupant == Core.Business.NullDefault.StringDefault)
                    {
                        sAnchorText = string.Empty;
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        // A single-slot template. The one label added beneath it after the next
                        // SetParent supplies its text.
                        res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_Null", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

                        if (res.IsSuccess)
                        {
                            // A voided account with no occupant shows the status date through
                            // DisplayDate without the "unknown date" substitution used in the
                            // other branches.
                            if (oAccount.Status == AccountStatus.Void)
                            {
                                sAnchorText = "Account voided " + DisplayDate(oAccount.StatusDateTime);

                                p_objDynamicGUI.SetParent("ttAccountStatus_Null");
                                // The voided and opened branches share this label ID; only one of
                                // them runs per render, so the ID stays unique.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_Null_Void", sAnchorText, string.Empty, true);
                            }
                            else
                            {
                                // An OpenDate equal to the default date renders as "Account opened
                                // unknown date". Otherwise DisplayDate formats the real date.
                                sAnchorText = "Account opened " + ((oAccount.OpenDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.OpenDate));

                                p_objDynamicGUI.SetParent("ttAccountStatus_Null");
                                // Same ID as in the voided branch, since the branches are mutually
                                // exclusive.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_Null_Void", sAnchorText, string.Empty, true);

                                //We need to post additional message.
                                if (oAccount.Status == AccountStatus.Closed)
                                {
                                    // A closed account gets a second bullet below the opened line,
                                    // so the parent is switched back to the group area before the
                                    // new template is added.
                                    p_objDynamicGUI.SetParent("gaAccountStatus");
                                    res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_Null_Void_Closed", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    // A default CloseDate gives "Account closed unknown date", in
                                    // the same way as the open date above.
                                    sAnchorText = "Account closed " + ((oAccount.CloseDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.CloseDate));

                                    p_objDynamicGUI.SetParent("ttAccountStatus_Null_Void_Closed");
                                    // This label goes into the closed template, not the earlier
                                    // one, because of the SetParent just before it.
                                    res += p_objDynamicGUI.AddLabel("lblAccountStatus_Null_Void_Closed", sAnchorText, string.Empty, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // strTemplate starts with one slot. Slots are appended only when
                        // modify/cancel links will be added under the same template.
                        string strDescription = string.Empty;
                        string strTemplate = "{0}";

                        // Both flags keep their defaults unless the user has update access and the
                        // eligibility check below overwrites them.
                        bool bModifyAllowed = NullDefault.BoolDefault;
                        bool cancelAllowed = NullDefault.BoolDefault;

                        sAnchorText = string.Empty;
                        // Exact comparison against m_Builder, then m_Tenant. Any other non-default
                        // occupant value is labelled "Owner".
                        if (oAccount.Occupant.CompareTo(m_Builder) == 0)
                        {
                            strDescription = "Builder";
                        }
                        else if (oAccount.Occupant.CompareTo(m_Tenant) == 0)
                        {
                            strDescription = "Tenant";
                        }
                        else // owner
                        {
                            strDescription = "Owner";
                        }

                        // The main status bullet for accounts with an occupant is a direct child
                        // of the group area.
                        p_objDynamicGUI.SetParent("gaAccountStatus");

                        if (base.CurrentUser.HasAccess(accid_ManageAccount_Update))
                        {
                            // Both out flags are set by IsAccountEligibleForModifyAndCancel, and
                            // its result is merged into res. Without update access the call is
                            // skipped and no modify/cancel links appear anywhere below.
                            res += IsAccountEligibleForModifyAndCancel(oAccount, out bModifyAllowed, out cancelAllowed);
                        }

                        // Extra slots are reserved only where links are added under the main
                        // bullet: an open account with no move-out in progress (Undefined or
                        // Cancelled), or a pending account. Final, Void and Closed accounts always
                        // get "{0}".
                        if (((oAccount.Status == AccountStatus.Open)
                            && ((oAccount.MoveOutStatus == MoveOutStatus.Undefined) || (oAccount.MoveOutStatus == MoveOutStatus.Move_Out_Cancelled)))
                            || (oAccount.Status == AccountStatus.Pending))
                        {
                            // Both links allowed gives "{0} {1} {2}" (status, modify, cancel).
                            // Only one allowed gives "{0} {1}". Neither leaves "{0}", keeping the
                            // slot count equal to the labels added below.
                            if (bModifyAllowed && cancelAllowed != false)
                            {
                                strTemplate = strTemplate + " {1} {2}";
                            }
                            else if (bModifyAllowed || cancelAllowed)
                            {
                                strTemplate = strTemplate + " {1}";
                            }
                        }

                        // The main status template is created for every status. Its ID is the
                        // parent the status-specific label attaches to.
                        res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_NoNull", strTemplate, m_TxtTemplate_Width, true, "BulletImage.gif");

                        // An earlier failure, such as the eligibility check or the template add,
                        // skips all status-specific labels.
                        if (res.IsSuccess)
                        {
                            // Pending accounts describe the planned move-in date; a default
                            // MoveInDate reads "unknown date".
                            if (oAccount.Status == AccountStatus.Pending)
                            {
                                // For example, a tenant with a known date renders "Tenant account
                                // to move in " followed by the DisplayDate output.
                                sAnchorText = strDescription + " account to move in "
                                    + ((oAccount.MoveInDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.MoveInDate));

                                p_objDynamicGUI.SetParent("ttAccountStatus_NoNull");
                                // The parent is still the main status template here, so the modify
                                // and cancel labels that follow join the same bullet and fill
                                // slots {1} and {2}.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_NoNull", sAnchorText, string.Empty, true);


                                /**
                                 * Provides an option to modify the move in date.
                                 */

                                if (res.IsSuccess)
                                {
                                    // The modify link text comes from the local string resource
                                    // "ModifyMoveIn", and clicking it raises
                                    // OnClickModifyMoveInAccount.
                                    if (bModifyAllowed)
                                    {
                                        res += p_objDynamicGUI.AddLabel("lblModifyMoveIn", ServerApplication.Strings.LoadLocalString("ModifyMoveIn", this), "OnClickModifyMoveInAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                    }
                                }

                                if (res.IsSuccess)
                                {
                                    // Added after the modify link, so when both are shown the
                                    // cancel link takes the last slot.
                                    if (cancelAllowed)
                                    {
                                        // The cancel link uses the resource "CancelMoveIn" and the
                                        // OnClickCancelMoveInAccount handler.
                                        res += p_objDynamicGUI.AddLabel("lblCancelMoveIn", ServerApplication.Strings.LoadLocalString("CancelMoveIn", this), "OnClickCancelMoveInAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                    }
                                }

                                /**
                                 * Provides move date exception information.
                                 */
                                if (oAccount.MoveInException != MoveInExceptionType.None)
                                {
                                    // A move-in exception is shown as its own bullet, so the
                                    // parent goes back to the group area first. This step runs
                                    // even if res failed earlier in this branch.
                                    p_objDynamicGUI.SetParent("gaAccountStatus");
                                    res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_MoveIn", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    p_objDynamicGUI.SetParent("ttAccountStatus_MoveIn");
                                    // The exception text is taken from the account's
                                    // MoveInExceptionShortMessage rather than built here.
                                    res += p_objDynamicGUI.AddLabel("lblAccountStatus_MoveIn", oAccount.MoveInExceptionShortMessage, string.Empty, true);
                                }
                            }
                            else if (oAccount.Status == AccountStatus.Open)
                            {
                                // Open accounts show the actual move-in date in the past tense,
                                // using the same "unknown date" rule.
                                sAnchorText = strDescription + " account moved in "
                                    + ((oAccount.MoveInDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.MoveInDate));

                                p_objDynamicGUI.SetParent("ttAccountStatus_NoNull");
                                // This is the first label in the main status template; any
                                // modify/cancel links below follow it in the same bullet.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_NoNull", sAnchorText, string.Empty, true);

                                ///Move out exception has been added over here.
                                if ((oAccount.MoveOutStatus == MoveOutStatus.Undefined) || (oAccount.MoveOutStatus == MoveOutStatus.Move_Out_Cancelled))
                                {
                                    // Links go under the main bullet only when no move-out is in
                                    // progress. This matches the slot condition used to build
                                    // strTemplate, so a requested or expected move-out leaves the
                                    // main template at "{0}".
                                    if (res.IsSuccess)
                                    {
                                        if (bModifyAllowed)
                                        {
                                            // Identical to the pending branch: same ID, same
                                            // resource string, same handler.
                                            res += p_objDynamicGUI.AddLabel("lblModifyMoveIn", ServerApplication.Strings.LoadLocalString("ModifyMoveIn", this), "OnClickModifyMoveInAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                        }
                                    }

                                    if (res.IsSuccess)
                                    {
                                        if (cancelAllowed)
                                        {
                                            // Cancel link for the move-in, added only when the
                                            // eligibility check allowed it.
                                            res += p_objDynamicGUI.AddLabel("lblCancelMoveIn", ServerApplication.Strings.LoadLocalString("CancelMoveIn", this), "OnClickCancelMoveInAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                        }
                                    }
                                }

                                // A requested or expected move-out gets its own bullet. Its
                                // template slots are computed with the same flag rules as the main
                                // bullet, because the modify/cancel links move here.
                                if (oAccount.MoveOutStatus == MoveOutStatus.Move_Out_Requested || oAccount.MoveOutStatus == MoveOutStatus.Move_Out_Expected)
                                {
                                    string strTemplate1 = "{0}";
                                    // Same scheme: both flags give three slots, one flag gives
                                    // two, and none gives one.
                                    if (bModifyAllowed && cancelAllowed != false)
                                    {
                                        strTemplate1 = strTemplate1 + " {1} {2}";
                                    }
                                    else if (bModifyAllowed || cancelAllowed)
                                    {
                                        strTemplate1 = strTemplate1 + " {1}";
                                    }

                                    // The move-out bullet is a sibling of the main status bullet
                                    // under the group area.
                                    p_objDynamicGUI.SetParent("gaAccountStatus");
                                    res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_MoveOut", strTemplate1, m_TxtTemplate_Width, true, "BulletImage.gif");

                                    // Both Requested and Expected statuses read "Move out
                                    // requested for", followed by the move-out date or "unknown
                                    // date".
                                    sAnchorText = "Move out requested for "
                                        + ((oAccount.MoveOutDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.MoveOutDate));

                                    p_objDynamicGUI.SetParent("ttAccountStatus_MoveOut");
                                    // This is the first label of the move-out template; the links
                                    // below follow it there.
                                    res += p_objDynamicGUI.AddLabel("lblAccountStatus_MoveOut", sAnchorText, string.Empty, true);

                                    if (res.IsSuccess)
                                    {
                                        if (bModifyAllowed)
                                        {
                                            // Uses the same localized text as the move-in modify
                                            // link but raises OnClickModifyMoveOutAccount.
                                            res += p_objDynamicGUI.AddLabel("lblModifyMoveOut", ServerApplication.Strings.LoadLocalString("ModifyMoveIn", this), "OnClickModifyMoveOutAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                        }
                                    }

                                    if (res.IsSuccess)
                                    {
                                        if (cancelAllowed)
                                        {
                                            // Uses the "CancelMoveIn" text with the
                                            // OnClickCancelMoveOutAccount handler.
                                            res += p_objDynamicGUI.AddLabel("lblCancelMoveOut", ServerApplication.Strings.LoadLocalString("CancelMoveIn", this), "OnClickCancelMoveOutAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                        }
                                    }

                                    /**
                                     * Provides move date exception information.
                                     */
                                    if (oAccount.MoveOutException != MoveOutExceptionType.None)
                                    {
                                        p_objDynamicGUI.SetParent("gaAccountStatus");
                                        // The exception gets one more bullet under the group area,
                                        // after the move-out bullet.
                                        res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_MoveOutEx", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

                                        // The exceptions should be exactly the same check with GUI
                                        if (oAccount.MoveOutException == MoveOutExceptionType.NoMoveOutMeterReadingFound)
                                        {
                                            // Only two exception types set their own text. Any
                                            // other non-None type leaves sAnchorText holding the
                                            // "Move out requested for …" text built above, so that
                                            // text appears again in this bullet.
                                            sAnchorText = "Not moved out - Move out meter reading not found";//The exceptions should be exactly the same check with GUI

                                        }
                                        //also the exceptions should be exactly the same check with GUI
                                        else if (oAccount.MoveOutException == MoveOutExceptionType.AdminHold)
                                        {
                                            sAnchorText = "Not moved out due to administrative hold";
                                        }

                                        p_objDynamicGUI.SetParent("ttAccountStatus_MoveOutEx");
                                        // The label is attached to the exception template named by
                                        // the SetParent just before it.
                                        res += p_objDynamicGUI.AddLabel("lblAccountStatus_MoveOutEx", sAnchorText, string.Empty, true);
                                    }
                                }
                            }
                            else if (oAccount.Status == AccountStatus.Final)
                            {
                                // Final accounts read "<description> moved in <date>", without the
                                // word "account".
                                sAnchorText = strDescription + " moved in "
                                    + ((oAccount.MoveInDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.MoveInDate));

                                p_objDynamicGUI.SetParent("ttAccountStatus_NoNull");
                                // The main template for a final account is always "{0}", so only
                                // this label goes into it.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_NoNull", sAnchorText, string.Empty, true);

                                // For a final account the modify/cancel links always go on the
                                // move-out bullet, whatever its MoveOutStatus.
                                string strTemplate1 = "{0}";
                                if (bModifyAllowed && cancelAllowed != false)
                                {
                                    strTemplate1 = strTemplate1 + " {1} {2}";
                                }
                                else if (bModifyAllowed || cancelAllowed)
                                {
                                    strTemplate1 = strTemplate1 + " {1}";
                                }

                                p_objDynamicGUI.SetParent("gaAccountStatus");
                                // This move-out template reuses the ID used by the open-account
                                // branch, since only one status branch runs.
                                res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_MoveOut", strTemplate1, m_TxtTemplate_Width, true, "BulletImage.gif");

                                // The unknown-date check comes first. An administrative move-out
                                // with a default MoveOutDate therefore reads "Moved out unknown
                                // date", not "Administrative move out".
                                if (oAccount.MoveOutDate == Core.Business.NullDefault.DateTimeDefault)
                                {
                                    sAnchorText = "Moved out unknown date";
                                }
                                else if (oAccount.MoveOutStatus == MoveOutStatus.AdminMoveOut)
                                {
                                    // For example, an AdminMoveOut with a known date renders
                                    // "Administrative move out " followed by the DisplayDate
                                    // output.
                                    sAnchorText = "Administrative move out " + DisplayDate(oAccount.MoveOutDate);
                                }
                                else
                                {
                                    sAnchorText = "Move out " + DisplayDate(oAccount.MoveOutDate);
                                }

                                p_objDynamicGUI.SetParent("ttAccountStatus_MoveOut");
                                // Attached to the move-out template, ahead of any modify/cancel
                                // links.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_MoveOut", sAnchorText, string.Empty, true);

                                if (res.IsSuccess)
                                {
                                    if (bModifyAllowed)
                                    {
                                        // Same move-out modify link and handler as in the
                                        // open-account branch.
                                        res += p_objDynamicGUI.AddLabel("lblModifyMoveOut", ServerApplication.Strings.LoadLocalString("ModifyMoveIn", this), "OnClickModifyMoveOutAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                    }
                                }

                                if (res.IsSuccess)
                                {
                                    if (cancelAllowed)
                                    {
                                        // Same move-out cancel link and handler as in the
                                        // open-account branch.
                                        res += p_objDynamicGUI.AddLabel("lblCancelMoveOut", ServerApplication.Strings.LoadLocalString("CancelMoveIn", this), "OnClickCancelMoveOutAccount", true, DynamicGUI.ControlAlignment.Left, false);
                                    }
                                }
                            }
                            else if (oAccount.Status == AccountStatus.Void)
                            {
                                // Voided accounts with an occupant show only this line, using
                                // StatusDateTime and the "unknown date" substitution.
                                sAnchorText = strDescription + " account voided "
                                    + ((oAccount.StatusDateTime == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.StatusDateTime));

                                p_objDynamicGUI.SetParent("ttAccountStatus_NoNull");
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_NoNull", sAnchorText, string.Empty, true);
                            }
                            else if (oAccount.Status == AccountStatus.Closed)
                            {
                                // Closed accounts show the move-in line and then a combined
                                // move-out/closed bullet, with no action links.
                                sAnchorText = strDescription + " moved in "
                                    + ((oAccount.MoveInDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : DisplayDate(oAccount.MoveInDate));

                                p_objDynamicGUI.SetParent("ttAccountStatus_NoNull");
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_NoNull", sAnchorText, string.Empty, true);

                                p_objDynamicGUI.SetParent("gaAccountStatus");
                                // A one-slot template, because closed accounts never get
                                // modify/cancel links here.
                                res += p_objDynamicGUI.AddTextTemplate("ttAccountStatus_MoveOut", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

                                // These three texts format dates with DateTime.ToShortDateString,
                                // which follows the current culture, rather than with DisplayDate
                                // as the other branches do.
                                if (oAccount.MoveOutDate == Core.Business.NullDefault.DateTimeDefault)
                                {
                                    // For example, both dates default gives "Moved out unknown
                                    // date - Account closed unknown date".
                                    sAnchorText = "Moved out unknown date"
                                        + " - Account closed "
                                        + ((oAccount.CloseDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : oAccount.CloseDate.ToShortDateString());
                                }
                                else if (oAccount.MoveOutStatus == MoveOutStatus.AdminMoveOut)
                                {
                                    // The admin text is used only when the move-out date is known,
                                    // because the unknown-date case was tested first.
                                    sAnchorText = "Administrative move out " + oAccount.MoveOutDate.ToShortDateString()
                                        + " - Account closed "
                                        + ((oAccount.CloseDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : oAccount.CloseDate.ToShortDateString());
                                }
                                else
                                {
                                    sAnchorText = "Moved out " + oAccount.MoveOutDate.ToShortDateString()
                                        + " - Account closed "
                                        + ((oAccount.CloseDate == Core.Business.NullDefault.DateTimeDefault) ? "unknown date" : oAccount.CloseDate.ToShortDateString());
                                }

                                p_objDynamicGUI.SetParent("ttAccountStatus_MoveOut");
                                // The label goes into the closed move-out template named just
                                // above.
                                res += p_objDynamicGUI.AddLabel("lblAccountStatus_MoveOut", sAnchorText, string.Empty, true);
                            }
                        }
                    }

                    /**
                     * Account direct debit is active.
                     */

                    if (res.IsSuccess && FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.NewBillFormat))
                    {
                        // The whole direct debit section exists only when the NewBillFormat
                        // feature switch is on. Accounts on direct debit get a summary and
                        // management links; the others may get a sign-up link.
                        if (oAccount.IsAccountOnDirectDebit)
                        {
                            // Reset again before use below, so this initial value never reaches
                            // the label.
                            string strBankAccountNumber = NullDefault.StringDefault;

                            // Set once here. The direct debit template added further down attaches
                            // to the group area through this call.
                            p_objDynamicGUI.SetParent("gaAccountStatus");

                            // The collection is created by type name through the component
                            // factory. The as cast yields null if the created object does not
                            // implement the interface, and the null check then skips the summary.
                            IAccountDirectDebitCollection oAccountDirectDebitCollection = ServerApplication.NewComponent("Welririx.Billing.AccountDirectDebitCollection", this.CurrentUser.UserInfo) as IAccountDirectDebitCollection;
                            if (oAccountDirectDebitCollection != null)
                            {
                                // Loads the direct debit records for this account's key and merges
                                // the outcome into res.
                                res += oAccountDirectDebitCollection.LoadAccountDirectDebit(oAccount.AccountKey);

                                // An empty collection or a failed load leaves the account without
                                // a summary bullet, though the links below can still appear.
                                if (res.IsSuccess && oAccountDirectDebitCollection.Count > 0)
                                {
                                    // Only the first record in the collection is used. It is
                                    // copied into a freshly created component before its banking
                                    // details are read.
                                    IAccountDirectDebit oAccountDirectDebit = ServerApplication.NewComponent("Welririx.Billing.AccountDirectDebit", this.CurrentUser.UserInfo) as IAccountDirectDebit;

                                    res += oAccountDirectDebit.CopyFrom(oAccountDirectDebitCollection[0]); ;
                                    if (res.IsSuccess)
                                    {
                                        // Obtains just the last 4 numbers.
                                        strBankAccountNumber = NullDefault.StringDefault;
                                        // Masks all but the last four characters. "12345678" has
                                        // length 8, so Substring(4, 4) gives "5678". A
                                        // three-character number such as "123" is shown whole, and
                                        // exactly four characters gives Substring(0, 4), also the
                                        // whole number.
                                        if (oAccountDirectDebit.IdentityBankingInformation.BankAccountNumber.Length < 4)
                                        {
                                            strBankAccountNumber = oAccountDirectDebit.IdentityBankingInformation.BankAccountNumber;
                                        }
                                        else
                                        {
                                            strBankAccountNumber = oAccountDirectDebit.IdentityBankingInformation.BankAccountNumber.Substring(
                                                oAccountDirectDebit.IdentityBankingInformation.BankAccountNumber.Length - 4, 4);
                                        }

                                        // For example, "5678" renders as "Direct Debit from bank
                                        // account ****5678".
                                        sAnchorText = "Direct Debit from bank account ****" + strBankAccountNumber;
                                        if (sAnchorText.Length > 0 && oAccountDirectDebit.IsTransmitOnHold)
                                        {
                                            // When transmission is on hold, the localized
                                            // "TransmitHold" text is appended directly to the end
                                            // of the line.
                                            sAnchorText = sAnchorText + ServerApplication.Strings.LoadLocalString("TransmitHold", this);
                                        }

                                        // The direct debit template is a child of the group area
                                        // because of the SetParent above the component creation.
                                        res += p_objDynamicGUI.AddTextTemplate("directDebitTemplate", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                        if (res.IsSuccess)
                                        {
                                            // The label is attached only if the template was added
                                            // successfully.
                                            p_objDynamicGUI.SetParent("directDebitTemplate");
                                            res += p_objDynamicGUI.AddLabel("directDebit", sAnchorText, string.Empty, true);
                                        }
                                    }
                                }
                            }



                            // Management links require an account that is not closed and update
                            // access. This is checked separately from the loaded record, so the
                            // links appear even if the summary could not be built.
                            if (!(Boolean)GetStateValue(SVClosedAccount) && base.CurrentUser.HasAccess(accid_ManageAccount_Update))
                            {

                                // Update access takes precedence. Both links raise
                                // OnViewDirectDebitInfo and differ only in their text and ID.
                                if (base.CurrentUser.HasAccess(accid_DirectDebit_Update))
                                {
                                    p_objDynamicGUI.SetParent("gaAccountStatus");
                                    res += p_objDynamicGUI.AddLabel("lblUpdateDirectDebitInfo", "Update Direct Debit Information", "OnViewDirectDebitInfo", true, DynamicGUI.ControlAlignment.Left, false);

                                }
                                else if (base.CurrentUser.HasAccess(accid_DirectDebit_View))
                                {
                                    p_objDynamicGUI.SetParent("gaAccountStatus");
                                    res += p_objDynamicGUI.AddLabel("lblReviewDirectDebitInfo", "View Direct Debit Information", "OnViewDirectDebitInfo", true, DynamicGUI.ControlAlignment.Left, false);

                                }
                            }
                        }
                        else
                        {

                            // Accounts not on direct debit can be offered sign-up only when they
                            // are not closed.
                            if (!(Boolean)GetStateValue(SVClosedAccount))
                            {
                                // Sign-up needs both the sign-up access and account update access.
                                if (base.CurrentUser.HasAccess(accid_DirectDebit_Signup))
                                {
                                    if (base.CurrentUser.HasAccess(accid_ManageAccount_Update))
                                    {
                                        // An account flagged DoNotDirectDebit never shows the
                                        // sign-up link, whatever the user's access.
                                        if (!oAccount.DoNotDirectDebit)
                                        {
                                            p_objDynamicGUI.SetParent("gaAccountStatus");
                                            res += p_objDynamicGUI.AddLabel("lblSignupforDirectDebit", "Sign up for Direct Debit", "OnSignupForDirectDebit", true, DynamicGUI.ControlAlignment.Left, false);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (res.IsSuccess)
                    {
                        // res is assigned, not merged. It was successful to get here, so nothing
                        // is lost. This call and the next attach their own content through
                        // p_objDynamicGUI.
                        res = RenderBillsAndNoticesToggleLink(oAccount, p_objDynamicGUI);
                    }

                    if (res.IsSuccess)
                    {
                        // Runs only if the bills-and-notices step succeeded; its result becomes
                        // res.
                        res = RenderAssignmentStatus(oAccount, p_objDynamicGUI);
                    }

                    /***********************************************************************************************
                     * Show account transferred to account link if we have one.
                     ***********************************************************************************************/
                    if (res.IsSuccess)
                    {
                        // A TransferredTo key of 1 or less is treated as no link, so no bullet is
                        // shown.
                        if (oAccount.TransferredTo.AccountKey > 1)
                        {
                            string strPrefix;
                            string strAccount;

                            // Create the details across the top of the window.
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            strPrefix = "Transferred to Account # ";
                            // Two slots: the fixed prefix label and the clickable account number.
                            res += p_objDynamicGUI.AddTextTemplate("ttTransfToAccount", "{0} {1}", m_TxtTemplate_Width, true, "BulletImage.gif");

                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttTransfToAccount");
                                // The prefix is plain text with no click handler.
                                res += p_objDynamicGUI.AddLabel("lblTransfToAccount", strPrefix, string.Empty, true);
                            }

                            if (res.IsSuccess)
                            {
                                strAccount = oAccount.TransferredTo.Number;

                                p_objDynamicGUI.SetParent("ttTransfToAccount");
                                // The label ID embeds the target AccountKey; clicking raises
                                // OnClickAccount. With key 42 the ID is "lblAccount_42".
                                res += p_objDynamicGUI.AddLabel("lblAccount_" + oAccount.TransferredTo.AccountKey, strAccount, "OnClickAccount", true);
                            }

                            // Provide the ability to un-link the account
                            if (res.IsSuccess && CurrentUser.HasAccess(accid_TransferredAccount_Unlink))
                            {
                                // The unlink action sits on the group area itself, not inside the
                                // transfer bullet.
                                p_objDynamicGUI.SetParent("gaAccountStatus");
                                res += p_objDynamicGUI.AddLabel("lblUnlinkTransferredTo", "Unlink", "OnClickUnlinkTransferredToAccount", true, DynamicGUI.ControlAlignment.Left, false);
                            }
                        }

                        // The "transferred from" link reads MovedOutAccount and uses the same key
                        // threshold as the TransferredTo link above.
                        if (res.IsSuccess && oAccount.MovedOutAccount.AccountKey > 1)
                        {
                            string strPrefix;
                            string strAccount;

                            // Create the details across the top of the window.
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // Mirrors the TransferredTo block, with different template, label and
                            // handler IDs.
                            strPrefix = "Transferred from Account # ";
                            res += p_objDynamicGUI.AddTextTemplate("ttTransfFromAccount", "{0} {1}", m_TxtTemplate_Width, true, "BulletImage.gif");

                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttTransfFromAccount");
                                res += p_objDynamicGUI.AddLabel("lblTransfFromAccount", strPrefix, string.Empty, true);
                            }

                            if (res.IsSuccess)
                            {
                                strAccount = oAccount.MovedOutAccount.Number;

                                p_objDynamicGUI.SetParent("ttTransfFromAccount");
                                // Shares the "lblAccount_" prefix and OnClickAccount handler with
                                // the TransferredTo link; only the embedded key tells the two
                                // apart.
                                res += p_objDynamicGUI.AddLabel("lblAccount_" + oAccount.MovedOutAccount.AccountKey, strAccount, "OnClickAccount", true);
                            }

                            // Provide the ability to un-link the account
                            if (res.IsSuccess && CurrentUser.HasAccess(accid_TransferredAccount_Unlink))
                            {
                                p_objDynamicGUI.SetParent("gaAccountStatus");
                                // Unlinking in this direction raises
                                // OnClickUnlinkTransferredFromAccount and needs the same unlink
                                // access.
                                res += p_objDynamicGUI.AddLabel("lblUnlinkTransferredFrom", "Unlink", "OnClickUnlinkTransferredFromAccount", true, DynamicGUI.ControlAlignment.Left, false);
                            }
                        }
                    }

                    /**
                     * Show account class
                     **/
                    if (res.IsSuccess)
                    {
                        string strAccountClass = string.Empty;
                        // An empty class description means no class bullet is added.
                        strAccountClass = oAccount.Class.Description;
                        if (strAccountClass.Length > 0)
                        {
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // A single-slot bullet holding the class description text.
                            res += p_objDynamicGUI.AddTextTemplate("ttAccountClass", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttAccountClass");
                                res += p_objDynamicGUI.AddLabel("lblAccountClass", strAccountClass, string.Empty, true);
                            }
                        }
                    }

                    /**
                     * Show credit status information.
                     **/
                    if (res.IsSuccess && oAccount.HasCredits)
                    {
                        // The credit bullet appears whenever the account reports unapplied
                        // credits, regardless of the user's access.
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        string strCreditStatus = "Account has unapplied credit";
                        res += p_objDynamicGUI.AddTextTemplate("ttAccountHasCredit", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                        if (res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttAccountHasCredit");
                            res += p_objDynamicGUI.AddLabel("lblAccountHasCredit", strCreditStatus, string.Empty, true);
                        }
                        // bAllowUpdate was computed at the top: the account is not closed and the
                        // user has update access. Each credit action also needs its own access
                        // right.
                        if (bAllowUpdate)
                        {
                            if (res.IsSuccess && CurrentUser.HasAccess(accid_Reconcile))
                            {
                                p_objDynamicGUI.SetParent("gaAccountStatus");
                                // Reconcile raises OnClickReconcileAccount.
                                res += p_objDynamicGUI.AddLabel("lblReconcileAccount", "Reconcile", "OnClickReconcileAccount", true, DynamicGUI.ControlAlignment.Left, false);
                            }

                            if (res.IsSuccess && CurrentUser.HasAccess(accid_Refund))
                            {
                                p_objDynamicGUI.SetParent("gaAccountStatus");
                                // Refund raises OnClickRefundCredits. Its last argument is true,
                                // unlike the other action links in this method.
                                res += p_objDynamicGUI.AddLabel("lblRefundCredits", "Refund Credits", "OnClickRefundCredits", true, DynamicGUI.ControlAlignment.Left, true);
                            }
                        }
                    }

                    // Delinquency Exemption: Show exemption indicator if exempt.
                    if (res.IsSuccess && oAccount.IsDelinquencyExempt)
                    {
                        // Delinquency exemption shows a fixed text followed by the exemption code.
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        // For example, an exemption code "X1" renders "Account is exempt from
                        // delinquency - X1".
                        String sDelinqExempt = "Account is exempt from delinquency - " + oAccount.DelinquencyExempt.Code;
                        res += p_objDynamicGUI.AddTextTemplate("ttDelinquencyExemptX", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                        if (res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttDelinquencyExemptX");
                            res += p_objDynamicGUI.AddLabel("lblDelinquencyExempt", sDelinqExempt, string.Empty, true);
                        }
                        // The same gate is repeated for the tax, bill-run, interim and penalty
                        // markers: the account is not closed and the user has update access.
                        // res.IsSuccess is evaluated last, after the state lookup.
                        if (!(Boolean)GetStateValue(SVClosedAccount)
                            && base.CurrentUser.HasAccess(accid_ManageAccount_Update)
                            && res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // Raises OnClickToggleDelinquencyExemptState; only a "Remove" text is
                            // offered, because this block runs only for exempt accounts.
                            res += p_objDynamicGUI.AddLabel("lblChangeDelinquencyExempt", "Remove Delinquency Exemption", "OnClickToggleDelinquencyExemptState", true, DynamicGUI.ControlAlignment.Left, false);
                        }
                    }


                    /**
                     * Show account exempt.
                     **/
                    if (res.IsSuccess && oAccount.IsTaxExempt)
                    {
                        // The tax exemption marker follows the same pattern: a bullet with fixed
                        // text, then an optional removal link.
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        String sAccountTaxExempt = "Account is exempt from tax";
                        res += p_objDynamicGUI.AddTextTemplate("ttTaxExemptX", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                        if (res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttTaxExemptX");
                            res += p_objDynamicGUI.AddLabel("lblTaxExempt", sAccountTaxExempt, string.Empty, true);
                        }
                        if (!(Boolean)GetStateValue(SVClosedAccount)
                            && base.CurrentUser.HasAccess(accid_ManageAccount_Update)
                            && res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // Removal raises OnClickToggleTaxExemptState.
                            res += p_objDynamicGUI.AddLabel("lblChangeTaxExempt", "Remove Tax Exemption", "OnClickToggleTaxExemptState", true, DynamicGUI.ControlAlignment.Left, false);
                        }
                    }

                    /**
                     * Show account Preelect for Bill Run Marker.
                     **/
                    if (res.IsSuccess && oAccount.IsPreselectedForBillRun)
                    {
                        // Shown only when the account is preselected for a bill run.
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        String sAccountPreselect = "Account is pre-selected for Bill Run";
                        res += p_objDynamicGUI.AddTextTemplate("ttPreselectBillRun", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                        if (res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttPreselectBillRun");
                            res += p_objDynamicGUI.AddLabel("lblPreselectBillRun", sAccountPreselect, string.Empty, true);
                        }
                        if (!(Boolean)GetStateValue(SVClosedAccount)
                            && base.CurrentUser.HasAccess(accid_ManageAccount_Update)
                            && res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // Raises OnClickTogglePreselectFlag.
                            res += p_objDynamicGUI.AddLabel("lblUnselect", "Un-select for Bill Run", "OnClickTogglePreselectFlag", true, DynamicGUI.ControlAlignment.Left, false);
                        }
                    }

                    /**
                     * Show account Preelect for Interim Bill Run Marker.
                     **/
                    if (res.IsSuccess && oAccount.IsPreselectedForInterimBill)
                    {
                        // The interim preselection marker works like the bill-run marker but uses
                        // separate IDs and a separate handler.
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        String sAccountInterimPreselect = "Account is pre-selected for Interim Bill Run";
                        res += p_objDynamicGUI.AddTextTemplate("ttPreselectInterimBillRun", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                        if (res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttPreselectInterimBillRun");
                            res += p_objDynamicGUI.AddLabel("lblPreselectInterimBillRun", sAccountInterimPreselect, string.Empty, true);
                        }
                        if (!(Boolean)GetStateValue(SVClosedAccount)
                            && base.CurrentUser.HasAccess(accid_ManageAccount_Update)
                            && res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // Raises OnClickTogglePreselectInterimFlag.
                            res += p_objDynamicGUI.AddLabel("lblUnselectInterimBill", "Un-select for Interim Bill Run", "OnClickTogglePreselectInterimFlag", true, DynamicGUI.ControlAlignment.Left, false);
                        }

                    }


                    /**
                     * Show account Penalty Exemption Marker.
                     **/
                    if (res.IsSuccess && oAccount.PenaltyExemption.Code.Trim().Length > 0)
                    {
                        // A penalty exemption counts as present only when its code has
                        // non-whitespace characters; a code of only spaces shows nothing.
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        String sAccountPenaltyExempt = "Account is penalty exempt";
                        res += p_objDynamicGUI.AddTextTemplate("ttPenaltyExempt", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                        if (res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("ttPenaltyExempt");
                            res += p_objDynamicGUI.AddLabel("lblPenaltyExempt", sAccountPenaltyExempt, string.Empty, true);
                        }
                        if (!(Boolean)GetStateValue(SVClosedAccount)
                            && base.CurrentUser.HasAccess(accid_ManageAccount_Update)
                            && res.IsSuccess)
                        {
                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // Removal raises OnClickPenaltyExemption.
                            res += p_objDynamicGUI.AddLabel("lblRemovePenaltyExemption", "Remove Penalty Exemption", "OnClickPenaltyExemption", true, DynamicGUI.ControlAlignment.Left, false);
                        }

                    }

                    if (res.IsSuccess)
                    {
                        // show cycle/route so user sees account route like contacts summary
                        p_objDynamicGUI.SetParent("gaAccountStatus");
                        // The route component comes from the applet's component list by ID. The
                        // direct cast throws if that entry is not an IRouteAddresses.
                        IRouteAddresses oRouteAddressesComp = (IRouteAddresses)base.CompList.GetByID(m_CompID_RouteAddresses);

                        // The m_RouteSearched flag makes the service/position search run once.
                        // Later renders rely on whatever the component loaded the first time, and
                        // the flag is saved as true even when no route was found.
                        if (!(Boolean)GetStateValue(m_RouteSearched))
                        {
                            // Services without positions are skipped. The search stops at the
                            // first position that yields a route.
                            foreach (IAccountService oAccSer in oAccount.AccountServices)
                            {
                                if (oAccSer.AccountServicePositions.Count > 0)
                                {
                                    foreach (IAccountServicePosition oAccSerPos in oAccSer.AccountServicePositions)
                                    {
                                        // get route and cycle information			
                                        res += oRouteAddressesComp.GetRouteAddressInformation(oAccSer.Account.Address.AddressKey, oAccSerPos.Position);

                                        // Ends the inner loop as soon as a lookup returns a key
                                        // above the default integer value.
                                        if (oRouteAddressesComp.RouteAddressesKey > NullDefault.IntDefault)
                                        {
                                            break;
                                        }
                                    }
                                    // Ends the outer loop once the component holds a key above 1,
                                    // the same threshold used for display below.
                                    if (oRouteAddressesComp.RouteAddressesKey > 1)
                                    {
                                        break;
                                    }

                                }
                            }
                            SaveStateValue(m_RouteSearched, true);
                        }

                        // The cycle/route bullet is shown only for a route key above 1.
                        if (oRouteAddressesComp.RouteAddressesKey > 1)
                        {
                            // Four slots: "Cycle", the cycle code, "- Route" and the clickable
                            // route ID. The labels contain &nbsp; entities to keep spacing between
                            // the pieces.
                            res += p_objDynamicGUI.AddTextTemplate("ttCycleRoute", "{0}{1}{2}{3}", m_TxtTemplate_Width, true, "BulletImage.gif");

                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttCycleRoute");
                                res += p_objDynamicGUI.AddLabel("lblCycle", "Cycle&nbsp;", string.Empty, true);
                            }


                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttCycleRoute");
                                // The label ID embeds the cycle code, which also serves as the
                                // displayed text.
                                res += p_objDynamicGUI.AddLabel("lblCycleCode_" + oRouteAddressesComp.Route.ReadingCycle.Code, oRouteAddressesComp.Route.ReadingCycle.Code, string.Empty, true);
                            }


                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttCycleRoute");
                                res += p_objDynamicGUI.AddLabel("lblRoute", "&nbsp;- Route&nbsp;", string.Empty, true);
                            }

                            if (res.IsSuccess)
                            {
                                p_objDynamicGUI.SetParent("ttCycleRoute");
                                // The route ID is clickable through OnClickBillingRoute, and its
                                // label ID embeds the RouteKey.
                                res += p_objDynamicGUI.AddLabel("lblRouteId_" + oRouteAddressesComp.Route.RouteKey, oRouteAddressesComp.Route.RouteId, "OnClickBillingRoute", true);
                            }
                        }
                    }

                    // Runs whatever state res is in; its result is merged into res. The GUI object
                    // is passed by reference.
                    res += AddDoNotAcceptChecksText(ref p_objDynamicGUI, oAccount);

                    // Credit ratings need credit-rating view access and the responsible-party
                    // feature switch.
                    if (CurrentUser.HasAccess(accid_CreditRating_View)
                        && FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.AccountResponsiblePartyOrCivilEnglinger))
                    {
                        // The responsible-party log collection is cleared before reloading, so
                        // entries from an earlier render are not listed twice.
                        res += oAccount.ResponsiblePartyLogAccountKey.Clear();
                        res += oAccount.ResponsiblePartyLogAccountKey.GetResponsiblePartiesLogForAccount(oAccount.AccountKey);
                        foreach (IResponsiblePartyLog oResponsiblePartyLog in oAccount.ResponsiblePartyLogAccountKey)
                        {
                            // A fresh info object for each party, filled by reference in the next
                            // call.
                            IdentityCreditScoreInformation oIdentityCreditScoreInformation = new IdentityCreditScoreInformation();

                            // res is assigned here, so earlier outcomes are replaced by this
                            // lookup's result. A failure stops the loop, and the remaining parties
                            // are not listed.
                            res = oResponsiblePartyLog.Identity.GetIdentityCreditRatingInformation(oResponsiblePartyLog.Identity.IdentityKey, ref oIdentityCreditScoreInformation);
                            if (res.HasFailed)
                            {
                                break;
                            }
                            // With no rating data a message box is opened, and the bullet is still
                            // rendered from the new, unfilled info object.
                            if (res.IsNoDataFound)
                            {
                                string f = "NoCreditRatingSetup";
                                // f starts as the resource key and is passed by reference together
                                // with the key name; the outcome of loading and showing it is
                                // merged into res.
                                res += LoadLocalString(ref f, "NoCreditRatingSetup");
                                res += OpenMessageBox(f);
                            }

                            p_objDynamicGUI.SetParent("gaAccountStatus");
                            // The template ID embeds the party's IdentityKey, so each party gets
                            // its own bullet. Its three slots hold name, rating and score.
                            res += p_objDynamicGUI.AddTextTemplate("contactTxtTemp_" + oResponsiblePartyLog.Identity.IdentityKey, "{0}{1}{2}", m_TxtTemplate_Width, true, "BulletImage.gif");

                            p_objDynamicGUI.SetParent("contactTxtTemp_" + oResponsiblePartyLog.Identity.IdentityKey);
                            // The name label adds a non-breaking " - " separator and has no click
                            // handler.
                            res += p_objDynamicGUI.AddLabel("contactlbl1_" + oResponsiblePartyLog.Identity.IdentityKey, oIdentityCreditScoreInformation.IdentityFullName + "&nbsp;-&nbsp;", string.Empty, true);

                            res += p_objDynamicGUI.AddLabel("contactlbl2_" + oResponsiblePartyLog.Identity.IdentityKey, oIdentityCreditScoreInformation.IdentityCreditRating + "&nbsp- Credit Rating, Score&nbsp;", string.Empty, true);

                            // Without credit-history access the score label gets this default
                            // handler value instead of a click handler.
                            string sClickToView = NullDefault.StringDefault;

                            if (base.CurrentUser.HasAccess(accid_CreditHistory_View))
                            {
                                sClickToView = "OnClickViewCreditHistory";
                            }

                            // The score label has the same IdentityKey suffix. With credit-history
                            // access, clicking it raises OnClickViewCreditHistory.
                            res += p_objDynamicGUI.AddLabel("contactlbl3_" + oResponsiblePartyLog.Identity.IdentityKey, oIdentityCreditScoreInformation.IdentityCreditScore.ToString(), sClickToView, true);

                        }
                    }
                }
                else
                {
                    // A null account replaces res with a critical result coded
                    // ComponentIsNullFromCompList; only the container added above is rendered.
                    res = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Critical, " IAccount was null in RenderAccountStatus().");
                }
            }
            // Returns the combined outcome. A failure partway through leaves the widgets already
            // added in place and returns that failure.
            return res;
        }

    }
}
