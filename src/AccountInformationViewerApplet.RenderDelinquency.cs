/*
 * Builds the Delinquency section of the account information viewer and expands an adjustment list
 * with missing parent adjustments. RenderDelinquency advances the shared SectionPosition counter,
 * looks up the account's bankruptcies, and adds a colored group only when the account has some
 * kind of delinquency or an unresolved bankruptcy. Inside that group, each delinquency record gets
 * a bulleted line and, for users with update rights, a row of action buttons. Plain delinquencies
 * are drawn first, then collections, then liens, and the bankruptcy summary comes last. Each later
 * stage runs only while the accumulated Result is still successful. AddAllParentAdjustments works
 * on its own: when a feature switch is on, it loads the parents of child adjustments and appends
 * them to the collection it was given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.Property;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// Applet used to display account information.
    /// </summary>
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
        /// <summary>
        /// Renders the section into p_objDynamicGUI and returns a Result that combines every GUI
        /// call. Each `+=` folds a call's outcome into oResult, and most steps check
        /// oResult.IsSuccess first, so the first failure stops later controls from being added. If
        /// the account is not delinquent, in collections, in lien or in an active bankruptcy, no
        /// controls are added, but the section counter is still advanced.
        /// </summary>
        private Result RenderDelinquency(DynamicGUI p_objDynamicGUI, IAccount oAccount)
        {
            Result oResult = Result.Success;
            // SectionPosition is view state shared with the other section renderers. It is read,
            // incremented and saved before any check, so a later section's position also moves on
            // when this one renders nothing. The incremented value becomes this section's title
            // bar color below. For example, a stored 2 becomes 3 and selects TitleBarColor value
            // 3.
            int intSectionPosition = (int)this.GetStateValue("SectionPosition");
            intSectionPosition++;
            this.SaveStateValue("SectionPosition", intSectionPosition);

            // Only the first bankruptcy returned for the account is checked. It counts as active
            // when its resolution code is blank after trimming. A failed lookup or an empty
            // collection leaves the flag false.
            bool hasActiveBankruptcy = NullDefault.BoolDefault;
            IBankruptcyCollection bankruptcies = (IBankruptcyCollection)this.NewComponent("Welririx.Billing.BankruptcyCollection", this.CurrentUser.UserInfo);
            oResult += bankruptcies.GetBankruptcyByAccountKey(oAccount.AccountKey);
            if (oResult.IsSuccess && bankruptcies.Count > 0 && ((IBankruptcy)bankruptcies[0]).Resolution.Code.Trim().Length == 0)
                hasActiveBankruptcy = true;

            // render Delinquency Section if the account is in any delinquency 
            if (oAccount.IsInDelinquency || hasActiveBankruptcy || oAccount.IsInCollections || oAccount.IsInLien)
            {
                // create delinquency section
                ColorGroupArea gaDelinquency = new ipsTilePanelItem();
                // Child controls and every action button are attached by this ID through
                // SetParent("gaDelinquency"), so it has to match those calls.
                gaDelinquency.ID = "gaDelinquency";
                gaDelinquency.Title = "Delinquency";
                gaDelinquency.IconUrl = "delinquency";
                gaDelinquency.FollowsRightEdge = true;
                // Casts the position number straight to the enum, so the section's order on the
                // page decides the color of its title bar.
                gaDelinquency.TitleColor = (ColorGroupArea.TitleBarColor)(intSectionPosition);
                oResult += p_objDynamicGUI.AddColorGroupArea(gaDelinquency);
                if (oResult.IsSuccess)
                {
                    // Grid row index for the button rows. It is shared by all three groups, so
                    // rows keep counting across them. Two plain delinquencies with buttons take
                    // rows 0 and 1, and the first collections record then starts on row 2.
                    int intGridRow = 0;

                    // seperate out the delinquency to groups based on where the delinquency is coming from
                    IAccountDelinquencyCollection acDelinquency = Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.AccountDelinquencyCollection", this.CurrentUser.UserInfo) as IAccountDelinquencyCollection;
                    // Three separate, empty collections are created so that records can be sorted
                    // by their source before anything is drawn.
                    IAccountDelinquencyCollection acCollection = Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.AccountDelinquencyCollection", this.CurrentUser.UserInfo) as IAccountDelinquencyCollection;
                    IAccountDelinquencyCollection acLien = Welririx.Core.ServerApplication.NewComponent("Welririx.Billing.AccountDelinquencyCollection", this.CurrentUser.UserInfo) as IAccountDelinquencyCollection;
                    foreach (IAccountDelinquency acctDelinq in oAccount.AccountDelinquencys)
                    {
                        // Sorts each record into exactly one group, in priority order. A
                        // collections key above 1 wins. Otherwise, an address or parcel lien key
                        // above 1 puts the record in liens. Anything else counts as plain
                        // delinquency. A record with both a collections key and a lien key
                        // therefore appears only under collections. Because each key lands in one
                        // group, control IDs built from the key do not repeat across groups.
                        if (acctDelinq.Collections.CollectionsKey > 1)
                            acCollection.Add(acctDelinq);
                        else if (acctDelinq.AddressLien.LienKey > 1 || acctDelinq.ParcelLien.LienKey > 1)
                            acLien.Add(acctDelinq);
                        else
                            acDelinquency.Add(acctDelinq);
                    }

                    // render the delinquency records
                    try
                    {
                        // Plain delinquency records are drawn first. An exception anywhere in this
                        // loop is caught below and turned into an error Result, which also stops
                        // the collections and lien groups.
                        foreach (IAccountDelinquency acctDelinq in acDelinquency)
                        {
                            p_objDynamicGUI.SetParent("gaDelinquency");
                            // The text template is the bulleted container for the record's label.
                            // Its ID carries the delinquency key so the SetParent call that
                            // follows can target it.
                            oResult += p_objDynamicGUI.AddTextTemplate(
                                "ttDeliquency_" + acctDelinq.AccountDelinquencyKey.ToString(), "{0}",
                                m_TxtTemplate_Width, true, "BulletImage.gif");

                            if (oResult.IsSuccess)
                            {
                                // The label goes inside the record's own template, while the
                                // buttons further down are parented back to the section itself.
                                p_objDynamicGUI.SetParent("ttDeliquency_" + acctDelinq.AccountDelinquencyKey.ToString());
                                string deliqMsg = NullDefault.StringDefault;
                                // The message combines bill type, milestone level and the
                                // formatted milestone entry date, and " ON HOLD" is appended for
                                // held records.
                                deliqMsg = acctDelinq.BillType.BillType + " type at " + acctDelinq.Milestone.Level + " milestone since "
                                    + DisplayDate(acctDelinq.MilestoneEntryDate);
                                if (acctDelinq.IsInHold)
                                    deliqMsg += " ON HOLD";
                                oResult += p_objDynamicGUI.AddLabel("lblDelinquency_" + acctDelinq.AccountDelinquencyKey.ToString(), deliqMsg.Trim(), string.Empty, true);
                            }
                            // Buttons appear only for users with account update access, and each
                            // button then needs its own delinquency permission. Without update
                            // access, no buttons are drawn and intGridRow does not advance, so the
                            // next record reuses the same row number.
                            if (oResult.IsSuccess && this.CurrentUser.HasAccess(this.accid_ManageAccount_Update))
                            {

                                // Column sequence for this record's buttons. It is pre-incremented
                                // as each button is added, so the buttons a user may see are
                                // packed left with no gaps. For example, a user with only
                                // decrement and increment rights gets decrement at 1 and increment
                                // at 2.
                                int intDetailSeqno = 0;
                                // Every button shares the click rule OnClickDelinquencyIcon. The
                                // handler can only tell them apart by the ID prefix (btDecDelinq_,
                                // btHoldDelinq_, btIncreDelinq_, btGrantExt_, btResolDelinq_)
                                // followed by the delinquency key.
                                if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Delinquency_Decrement))
                                {
                                    Button btDecrement = new Button();
                                    btDecrement.ID = "btDecDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                    btDecrement.ButtonCssClass = "decrementDelinquency";
                                    btDecrement.TooltipText = "Decrement the delinquency level";
                                    btDecrement.ClickRuleId = "OnClickDelinquencyIcon";
                                    p_objDynamicGUI.SetParent("gaDelinquency");
                                    oResult += p_objDynamicGUI.AddButton(btDecrement, ++intDetailSeqno, intGridRow);
                                }
                                if (oResult.IsSuccess)
                                {
                                    // One button switches between hold and release. A held record
                                    // needs release permission and an unheld record needs hold
                                    // permission. The tooltip follows the current state, while the
                                    // ID and CSS class stay the same either way.
                                    if ((acctDelinq.IsInHold && this.CurrentUser.HasAccess(accid_Delinquency_Release)) ||
                                        !acctDelinq.IsInHold && this.CurrentUser.HasAccess(accid_Delinquency_Hold))
                                    {
                                        Button btHold = new Button();
                                        btHold.ID = "btHoldDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btHold.ButtonCssClass = "holdDelinquency";
                                        if (acctDelinq.IsInHold)
                                            btHold.TooltipText = "Release Hold at the current delinquency level";
                                        else
                                            btHold.TooltipText = "Hold the current delinquency level";
                                        btHold.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btHold, ++intDetailSeqno, intGridRow);
                                    }
                                }
                                if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Delinquency_Increment))
                                {
                                    Button btIncrement = new Button();
                                    btIncrement.ID = "btIncreDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                    btIncrement.ButtonCssClass = "incrementDelinquency";
                                    btIncrement.TooltipText = "Increment the delinquency level";
                                    btIncrement.ClickRuleId = "OnClickDelinquencyIcon";
                                    p_objDynamicGUI.SetParent("gaDelinquency");
                                    oResult += p_objDynamicGUI.AddButton(btIncrement, ++intDetailSeqno, intGridRow);
                                }
                                if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Delinquency_GrantExt))
                                {
                                    Button btGrantExt = new Button();
                                    btGrantExt.ID = "btGrantExt_" + acctDelinq.AccountDelinquencyKey.ToString();
                                    btGrantExt.ButtonCssClass = "grantExtension";
                                    btGrantExt.TooltipText = "Grant an extension";
                                    btGrantExt.ClickRuleId = "OnClickDelinquencyIcon";
                                    p_objDynamicGUI.SetParent("gaDelinquency");
                                    oResult += p_objDynamicGUI.AddButton(btGrantExt, ++intDetailSeqno, intGridRow);
                                }
                                if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Delinquency_Resolve))
                                {
                                    Button btResolve = new Button();
                                    btResolve.ID = "btResolDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                    btResolve.ButtonCssClass = "resolveDelinquency";
                                    btResolve.TooltipText = "Resolve the delinquency level";
                                    btResolve.ClickRuleId = "OnClickDelinquencyIcon";
                                    p_objDynamicGUI.SetParent("gaDelinquency");
                                    oResult += p_objDynamicGUI.AddButton(btResolve, ++intDetailSeqno, intGridRow);
                                }

                                // The row advances once per record that reached the button block,
                                // whether or not any button was actually added.
                                intGridRow++;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception becomes an error Result with code 4 and the exception
                        // message. The partly built GUI is left as it is, and because oResult is
                        // no longer successful, the following groups are skipped.
                        oResult += new Result(this, 4L, ResultSeverity.Error,
                            "Fail Operation in RenderDelinquency()." + e.Message);
                    }


                    // The collections group runs only if the plain delinquency group finished
                    // without a failed Result.
                    if (oResult.IsSuccess)
                    {
                        try
                        {
                            // This loop mirrors the delinquency loop, but the label reads
                            // "Collections at ..." and each button is gated by the
                            // accid_Collections_* permissions instead of the delinquency ones.
                            foreach (IAccountDelinquency acctDelinq in acCollection)
                            {
                                p_objDynamicGUI.SetParent("gaDelinquency");
                                oResult += p_objDynamicGUI.AddTextTemplate(
                                    "ttDeliquency_" + acctDelinq.AccountDelinquencyKey.ToString(), "{0}",
                                    m_TxtTemplate_Width, true, "BulletImage.gif");

                                if (oResult.IsSuccess)
                                {
                                    p_objDynamicGUI.SetParent("ttDeliquency_" + acctDelinq.AccountDelinquencyKey.ToString());
                                    string deliqMsg = NullDefault.StringDefault;
                                    deliqMsg = "Collections at " + acctDelinq.Milestone.Level + " milestone since "
                                        + DisplayDate(acctDelinq.MilestoneEntryDate);
                                    if (acctDelinq.IsInHold)
                                        deliqMsg += " ON HOLD";
                                    oResult += p_objDynamicGUI.AddLabel("lblDelinquency_" + acctDelinq.AccountDelinquencyKey.ToString(), deliqMsg.Trim(), string.Empty, true);
                                }
                                // The same update-access gate and the same button order apply:
                                // decrement, hold or release, increment, extension, resolve.
                                if (oResult.IsSuccess && this.CurrentUser.HasAccess(this.accid_ManageAccount_Update))
                                {

                                    int intDetailSeqno = 0;
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Collections_Decrement))
                                    {
                                        Button btDecrement = new Button();
                                        btDecrement.ID = "btDecDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btDecrement.ButtonCssClass = "decrementDelinquency";
                                        btDecrement.TooltipText = "Decrement the collections level";
                                        btDecrement.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btDecrement, ++intDetailSeqno, intGridRow);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        // Collections hold and release follow the same state rule
                                        // as above, checked against the collections permissions.
                                        if ((acctDelinq.IsInHold && this.CurrentUser.HasAccess(accid_Collections_Release)) ||
                                            !acctDelinq.IsInHold && this.CurrentUser.HasAccess(accid_Collections_Hold))
                                        {
                                            Button btHold = new Button();
                                            btHold.ID = "btHoldDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                            btHold.ButtonCssClass = "holdDelinquency";
                                            if (acctDelinq.IsInHold)
                                                btHold.TooltipText = "Release Hold at the current collections level";
                                            else
                                                btHold.TooltipText = "Hold the current collections level";
                                            btHold.ClickRuleId = "OnClickDelinquencyIcon";
                                            p_objDynamicGUI.SetParent("gaDelinquency");
                                            oResult += p_objDynamicGUI.AddButton(btHold, ++intDetailSeqno, intGridRow);
                                        }
                                    }
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Collections_Increment))
                                    {
                                        Button btIncrement = new Button();
                                        btIncrement.ID = "btIncreDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btIncrement.ButtonCssClass = "incrementDelinquency";
                                        btIncrement.TooltipText = "Increment the collections level";
                                        btIncrement.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btIncrement, ++intDetailSeqno, intGridRow);
                                    }
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Collections_GrantExt))
                                    {
                                        Button btGrantExt = new Button();
                                        btGrantExt.ID = "btGrantExt_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btGrantExt.ButtonCssClass = "grantExtension";
                                        btGrantExt.TooltipText = "Grant an extension";
                                        btGrantExt.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btGrantExt, ++intDetailSeqno, intGridRow);
                                    }
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Collections_Resolve))
                                    {
                                        Button btResolve = new Button();
                                        btResolve.ID = "btResolDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btResolve.ButtonCssClass = "resolveDelinquency";
                                        btResolve.TooltipText = "Resolve the collections level";
                                        btResolve.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btResolve, ++intDetailSeqno, intGridRow);
                                    }

                                    // Rows keep counting from where the delinquency group stopped.
                                    intGridRow++;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            oResult += new Result(this, 4L, ResultSeverity.Error,
                                "Fail Operation in RenderDelinquency()." + e.Message);
                        }
                    }

                    // The lien group is drawn only if every earlier step succeeded. It uses the
                    // accid_Lien_* permissions and labels that start with "Lien at".
                    if (oResult.IsSuccess)
                    {
                        try
                        {
                            foreach (IAccountDelinquency acctDelinq in acLien)
                            {
                                p_objDynamicGUI.SetParent("gaDelinquency");
                                oResult += p_objDynamicGUI.AddTextTemplate(
                                    "ttDeliquency_" + acctDelinq.AccountDelinquencyKey.ToString(), "{0}",
                                    m_TxtTemplate_Width, true, "BulletImage.gif");

                                if (oResult.IsSuccess)
                                {
                                    p_objDynamicGUI.SetParent("ttDeliquency_" + acctDelinq.AccountDelinquencyKey.ToString());
                                    string deliqMsg = NullDefault.StringDefault;
                                    // The lien label has no bill type. It shows only the milestone
                                    // level, the entry date and the optional hold marker.
                                    deliqMsg = "Lien at " + acctDelinq.Milestone.Level + " milestone since "
                                        + DisplayDate(acctDelinq.MilestoneEntryDate);
                                    if (acctDelinq.IsInHold)
                                        deliqMsg += " ON HOLD";
                                    oResult += p_objDynamicGUI.AddLabel("lblDelinquency_" + acctDelinq.AccountDelinquencyKey.ToString(), deliqMsg.Trim(), string.Empty, true);
                                }
                                if (oResult.IsSuccess && this.CurrentUser.HasAccess(this.accid_ManageAccount_Update))
                                {

                                    int intDetailSeqno = 0;
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Lien_Decrement))
                                    {
                                        Button btDecrement = new Button();
                                        btDecrement.ID = "btDecDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btDecrement.ButtonCssClass = "decrementDelinquency";
                                        btDecrement.TooltipText = "Decrement the lien level";
                                        btDecrement.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btDecrement, ++intDetailSeqno, intGridRow);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if ((acctDelinq.IsInHold && this.CurrentUser.HasAccess(accid_Lien_Release)) ||
                                            !acctDelinq.IsInHold && this.CurrentUser.HasAccess(accid_Lien_Hold))
                                        {
                                            Button btHold = new Button();
                                            btHold.ID = "btHoldDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                            btHold.ButtonCssClass = "holdDelinquency";
                                            if (acctDelinq.IsInHold)
                                                btHold.TooltipText = "Release Hold at the current lien level";
                                            else
                                                btHold.TooltipText = "Hold the current lien level";
                                            btHold.ClickRuleId = "OnClickDelinquencyIcon";
                                            p_objDynamicGUI.SetParent("gaDelinquency");
                                            oResult += p_objDynamicGUI.AddButton(btHold, ++intDetailSeqno, intGridRow);
                                        }
                                    }
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Lien_Increment))
                                    {
                                        Button btIncrement = new Button();
                                        btIncrement.ID = "btIncreDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btIncrement.ButtonCssClass = "incrementDelinquency";
                                        btIncrement.TooltipText = "Increment the lien level";
                                        btIncrement.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btIncrement, ++intDetailSeqno, intGridRow);
                                    }
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Lien_GrantExt))
                                    {
                                        Button btGrantExt = new Button();
                                        btGrantExt.ID = "btGrantExt_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btGrantExt.ButtonCssClass = "grantExtension";
                                        btGrantExt.TooltipText = "Grant an extension";
                                        btGrantExt.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btGrantExt, ++intDetailSeqno, intGridRow);
                                    }
                                    if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_Lien_Resolve))
                                    {
                                        Button btResolve = new Button();
                                        btResolve.ID = "btResolDelinq_" + acctDelinq.AccountDelinquencyKey.ToString();
                                        btResolve.ButtonCssClass = "resolveDelinquency";
                                        btResolve.TooltipText = "Resolve the lien level";
                                        btResolve.ClickRuleId = "OnClickDelinquencyIcon";
                                        p_objDynamicGUI.SetParent("gaDelinquency");
                                        oResult += p_objDynamicGUI.AddButton(btResolve, ++intDetailSeqno, intGridRow);
                                    }

                                    // The lien rows continue the numbering shared across all three
                                    // groups.
                                    intGridRow++;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            oResult += new Result(this, 4L, ResultSeverity.Error,
                                "Fail Operation in RenderDelinquency()." + e.Message);
                        }
                    }

                    // The bankruptcy summary comes last and needs every earlier step to have
                    // succeeded.
                    if (oResult.IsSuccess && oResult.IsSuccess)
                    {
                        if (bankruptcies.Count > 0)
                        {
                            // This repeats the activity test used for hasActiveBankruptcy: the
                            // first bankruptcy, with a blank resolution code. A resolved
                            // bankruptcy adds nothing, even when the section was opened for
                            // another reason.
                            IBankruptcy bankruptcy = bankruptcies[0] as IBankruptcy;
                            if (bankruptcy.Resolution.Code.Trim().Length == 0)
                            {
                                p_objDynamicGUI.SetParent("gaDelinquency");
                                oResult += p_objDynamicGUI.AddTextTemplate(
                                 "ttBankruptcy_" + bankruptcy.BankruptcyKey.ToString(), "{0}{1}",
                                 m_TxtTemplate_Width, true, "BulletImage.gif");

                                if (oResult.IsSuccess)
                                {
                                    p_objDynamicGUI.SetParent("ttBankruptcy_" + bankruptcy.BankruptcyKey.ToString());
                                    string bankruptMsg = NullDefault.StringDefault;
                                    // The number is joined with a non-breaking space entity only
                                    // when it is not empty, so a missing number leaves just
                                    // "Bankruptcy #".
                                    bankruptMsg = "Bankruptcy #" + (bankruptcy.BankruptcyNumber == String.Empty ? "" : "&nbsp;" + bankruptcy.BankruptcyNumber);
                                    // Unlike the delinquency labels, this label is passed the
                                    // OnClickBankruptcy rule as its third argument.
                                    oResult += p_objDynamicGUI.AddLabel("lblBankruptcy_" + bankruptcy.BankruptcyKey.ToString(), bankruptMsg,
                                        "OnClickBankruptcy", true);

                                    if (oResult.IsSuccess)
                                    {
                                        string bankruptExtMsg = NullDefault.StringDefault;
                                        // A bankruptcy with Petition status reads "petitioned for"
                                        // its date. Every other status reads "filed for".
                                        if (bankruptcy.BankruptcyStatus == BankruptcyStatus.Petition)
                                            bankruptExtMsg = "&nbsp;petitioned for " + DisplayDate(bankruptcy.BankruptcyDateTime);
                                        else
                                            bankruptExtMsg = "&nbsp;filed for " + DisplayDate(bankruptcy.BankruptcyDateTime);
                                        // A finalized date equal to NullDefault.DateTimeDefault
                                        // means the bankruptcy is not finalized, so no granted
                                        // text is added.
                                        if (bankruptcy.FinalizedDateTime != NullDefault.DateTimeDefault)
                                        {
                                            // When the finalized date is today or yesterday, "on"
                                            // is dropped before DisplayDate's output. Any other
                                            // date reads " was granted on " followed by the date.
                                            if (bankruptcy.FinalizedDateTime.Date == DateTime.Today ||
                                               bankruptcy.FinalizedDateTime.Date == DateTime.Today.AddDays(-1))
                                                bankruptExtMsg += " was granted ";
                                            else
                                                bankruptExtMsg += " was granted on ";
                                            bankruptExtMsg += DisplayDate(bankruptcy.FinalizedDateTime);
                                        }

                                        oResult += p_objDynamicGUI.AddLabel("lblDelinquency_Text" + bankruptcy.BankruptcyKey.ToString(),
                                            bankruptExtMsg, string.Empty, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return oResult;
        }
        /// <summary>
        /// Appends the parent of every child adjustment whose parent is not already in the
        /// collection, and returns the combined load results. With the feature switch off, it
        /// returns Success and leaves the collection unchanged.
        /// </summary>
        private Result AddAllParentAdjustments(IAdjustmentCollection adjustments)
        {
            Result oResult = Result.Success;

            // only perform the adding of parent adjustments if the feature switch is on
            if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.AddParentAdjustments))
            {
                // Parent keys are collected first and loaded afterwards, so the collection does
                // not change while it is being enumerated.
                List<int> parentAdjustmentKeysToAdd = new List<int>();
                foreach (IAdjustment adjustment in adjustments)
                {
                    // A parent key is queued only if the adjustment is a child, its parent is not
                    // already in the collection, and the key is not already queued. For example,
                    // children with parents 10, 10 and 12, where 12 is already present, queue just
                    // [10].
                    if (adjustment.IsChildAdjustment
                        && !adjustments.Cast<IAdjustment>().Any(x => x.AdjustmentKey == adjustment.ParentAdjustment.AdjustmentKey)
                        && !parentAdjustmentKeysToAdd.Any(x => x == adjustment.ParentAdjustment.AdjustmentKey)
                        )
                    {
                        parentAdjustmentKeysToAdd.Add(adjustment.ParentAdjustment.AdjustmentKey);
                    }
                }

                // Parents are loaded one level up only. A loaded parent that is itself a child is
                // not examined again.
                foreach (var key in parentAdjustmentKeysToAdd)
                {
                    var parentAdjustment = NewComponent<IAdjustment>();
                    // Each parent is loaded by its key, and the load outcome is folded into the
                    // returned Result.
                    oResult += parentAdjustment.Load<IAdjustment>(x => x.AdjustmentKey == key);
                    adjustments.Add(parentAdjustment);
                }
            }

            // The Result combines every parent load, or is plain Success when nothing was queued
            // or the switch was off.
            return oResult;
        }
    }
}
