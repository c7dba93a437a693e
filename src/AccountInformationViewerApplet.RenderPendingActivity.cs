/*
 * Builds the pending-activity panel of the account viewer for one account. It takes eleven
 * components out of CompList and loads them for the account in a fixed order. Once per saved
 * state, it picks the route with the earliest next scheduled reading. If anything is pending, it
 * adds a titled tile with one bulleted row per item through the DynamicGUI builder. The loads and
 * the builder calls are folded into one Result with +=, and most later steps run only while that
 * Result is a success, so the first failure stops further loading and drawing. Rows are placed by
 * SetParent names, each looping category is capped by numberOfPendingItems with a trailing More
 * row, and view state supplies the section position, the route-searched flag, the closed-account
 * flag and the open CDR DataSet.
 */
namespace Welririx.Billing
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions; 
    using System.Drawing;   
    using System.Text;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Runtime.CompilerServices;
    using System.Globalization;
    using Welririx.Core;
    using Welririx.UI.Web;
    using DynamicGUI = Welririx.UI.Web.Controls.DynamicGUI;
    using TilePanelItem = Welririx.UI.Web.Controls.ColorGroupArea;
    using textTemplate = Welririx.UI.Web.Controls.TextTemplate;
    using Welririx.Core.Business;    
     
    
    public partial class AccountInformationViewerApplet
    {
        #region Private Methods 
        /// <summary>
        /// Render Pending Activity
        /// </summary>
        private Result RenderPendActivity(DynamicGUI p_objDynamicGUI, IAccount oAccount)
        {
            // oResult starts as Result.Success and every later load or builder call is combined
            // into it with +=. The IsSuccess checks that guard each step read this running value,
            // so after one failed call every later guarded step is skipped and the combined Result
            // is what the method returns.
            Result oResult = Result.Success;
            // One StringBuilder is reused for the account adjustment, deposit adjustment and
            // refund labels. Each use calls Clear first, so text from the previous label or row
            // never carries into the next one.
            StringBuilder sbHTML = new StringBuilder();            
            // A single counter is shared by all categories. Each looping category resets it before
            // its loop and increments it once per drawn row. The service request section resets it
            // to NullDefault.IntDefault and the others to 0, and the cap check compares it for
            // equality with numberOfPendingItems.
            int iPendActCounter = NullDefault.IntDefault;
           
            // Set only when the CDR billing license is held and at least one of the seven CDR
            // count arrays has a positive first element. It both allows the tile to be built with
            // no other data and later turns on the open-application rows.
            bool bPPLatePaymentCharge = false;

            // The stored section position is read, incremented and saved back before anything
            // else, so it advances on every call even when no tile is built. The new value later
            // becomes the tile's title bar colour. For example, a stored 2 becomes 3 and the tile
            // gets TitleBarColor value 3. The state entry must hold a boxed int, or the unboxing
            // cast throws.
            int iSectionPosition = (int)GetStateValue("SectionPosition");
            iSectionPosition++;
            SaveStateValue("SectionPosition", iSectionPosition);

            // Currency text uses a fixed en-US NumberFormatInfo created with useUserOverride
            // false, so amounts do not depend on the server's current culture or its user
            // overrides. For example, an Amount of 12.5 prints as $12.50.
            System.Globalization.NumberFormatInfo oNumFormatInfo = (new System.Globalization.CultureInfo("en-US", false)).NumberFormat;

            // Each component is looked up in CompList by its ID field and cast to the interface
            // used below. A null entry passes the cast and is caught by the presence check that
            // follows. An entry of another type would make the explicit cast throw
            // InvalidCastException.
            Welririx.CRM.IServiceRequestCollection oPendSrvRequestCollection = (Welririx.CRM.IServiceRequestCollection)this.CompList.GetByID(m_CompID_PendSrvRequestCollection);
            IAdjustmentCollection oPendAdjCollection = (IAdjustmentCollection)this.CompList.GetByID(m_CompID_PendAdjCollection); 
            IOneoffChargeCollection oPendOneoffChgCollection = (IOneoffChargeCollection)this.CompList.GetByID(m_CompID_PendOneoffChgCollection);        
            IPaymentCollection oUnpostedPaymentCollection = (IPaymentCollection)this.CompList.GetByID(m_CompID_UnpostedPaymentCollection);            
            Welririx.MeterManagement.Water.IRouteAddresses oRouteAddresses = (Welririx.MeterManagement.Water.IRouteAddresses)this.CompList.GetByID(m_CompID_RouteAddresses);            
            IDepositChargeCollection oPendingDepositChargeCollection = (IDepositChargeCollection)this.CompList.GetByID(m_CompId_PendingDepositChargeCollection);
            Welririx.WorkManagement.IWorkOrderCollection oPendingWorkOrderCollection = (Welririx.WorkManagement.IWorkOrderCollection)this.CompList.GetByID(m_CompId_PendingWorkOrderCollection);
            IRefundCollection oPendingRefundCollection = (IRefundCollection)this.CompList.GetByID(m_CompId_PendingRefundCollection);
            IBillTypeMessagesSetupCollection oPendingBillTypeMessageCollection = (IBillTypeMessagesSetupCollection)this.CompList.GetByID(m_CompID_PendingBillTypeMessageCollection);
            // The dispute collection is fetched like the rest. It is used in the dispute section
            // and in the decision whether to build the tile.
            IDisputeCollection oPendingDisputeCollection = (IDisputeCollection)this.CompList.GetByID(m_CompID_PendingDisputeCollection);
           
            IDepositAdjustmentCollection oPendDepAdjCollection = (IDepositAdjustmentCollection)this.CompList.GetByID(m_CompID_PendDepAdjCollection);
                       
            // Loading and drawing proceed only when all ten components tested here are present.
            // Otherwise the else branch adds an error Result, and nothing is loaded or drawn.
            if (oPendSrvRequestCollection != null
                    && oPendAdjCollection != null
                    && oPendOneoffChgCollection != null
                    && oUnpostedPaymentCollection != null
                    && oRouteAddresses != null                    
                    && oPendingWorkOrderCollection != null                                        
                    && oPendingDepositChargeCollection != null
                    && oPendingRefundCollection != null
                    && oPendingBillTypeMessageCollection != null
                    && oPendDepAdjCollection != null)
            {
                // The collections load by account key in a fixed chain: service requests, then
                // unposted payments, account adjustments, deposit adjustments, one-off charges,
                // deposit charges, refunds, work orders, bill messages and disputes. Each load
                // after the first runs only if everything before it succeeded, so a failure
                // partway leaves the later collections unloaded by this call.
                oResult += oPendSrvRequestCollection.GetPendingServiceRequests(oAccount.AccountKey);               
                if (oResult.IsSuccess)
                {
                    oResult += oUnpostedPaymentCollection.GetUnpostedPayments(oAccount.AccountKey);
                }               
                if (oResult.IsSuccess)
                {
                    oResult += oPendAdjCollection.GetPendingAccountAdjustments(oAccount.AccountKey);
                }                
                if (oResult.IsSuccess)
                {
                    oResult += oPendDepAdjCollection.GetPendingDepositAdjustments(oAccount.AccountKey);
                }
                if (oResult.IsSuccess)
                {
                    oResult += oPendOneoffChgCollection.GetPendingOneoffCharges(oAccount.AccountKey);
                }               
                if (oResult.IsSuccess)
                {
                    oResult += oPendingDepositChargeCollection.GetPendingDepositCharges(oAccount.AccountKey);
                }              
                if (oResult.IsSuccess)
                {
                    oResult += oPendingRefundCollection.GetPendingRefunds(oAccount.AccountKey);
                }              
                // Uncompleted work orders are looked up by the account's address key together with
                // the account key. This happens only when that address key is above 1; with a key
                // of 1 or less, the work order collection is not loaded here and the chain simply
                // moves on.
                if (oResult.IsSuccess && oAccount.Address.AddressKey > 1)
                {
                    oResult += oPendingWorkOrderCollection.GetUncompletedWOs(oAccount.Address.AddressKey, oAccount.AccountKey);
                }             
                if (oResult.IsSuccess)
                {
                    // Bill messages are loaded by account key with false as the second argument.
                    // The loaded collection feeds both the decision to build the tile and the
                    // separate two-column bill message grid near the end.
                    oResult += oPendingBillTypeMessageCollection.GetAccountMessages(oAccount.AccountKey, false);
                }              
                if (oResult.IsSuccess)
                {
                    oResult += oPendingDisputeCollection.GetPendingDispute(oAccount.AccountKey);
                }
                /// Get the ROUTE information - for the OCC process.
                /// The process is : 
                /// Get all of the addresses for an account
                /// Get all of the route addresses for those addresses.
                /// Any route addresses that are not for the same Meter Stop Point as 
                /// one already found.  Put that route address into the route address, but 
                /// determine of that route addresses.  get the route addressses nextScheduleDate
                /// and put the one closest to now into the route component.                        
                if (oResult.IsSuccess && !(Boolean)GetStateValue(m_RouteSearched))
                {
                    // The route search runs only when every load succeeded and m_RouteSearched is
                    // false. Services with no positions are skipped by the Count check. For each
                    // remaining position, a new RouteAddresses component is created through
                    // ServerApplication.NewComponent for the current user, so each lookup fills
                    // its own component and never writes into oRouteAddresses directly.
                    foreach (IAccountService oAcctService in oAccount.AccountServices)
                    {
                        if (oAcctService.AccountServicePositions.Count > 0)
                        {
                            // look through all of the positions
                            foreach (IAccountServicePosition oAcctServicePosition in oAcctService.AccountServicePositions)
                            {
                                // Find a route for this address
                                Welririx.MeterManagement.Water.IRouteAddresses oRouteAddress = (Welririx.MeterManagement.Water.IRouteAddresses)ServerApplication.NewComponent("Welririx.MeterManagement.Water.RouteAddresses", CurrentUser);
                                // The lookup result is added to oResult, but this loop does not
                                // test IsSuccess, so later positions are still searched after a
                                // failed lookup. The failure still stops the drawing steps below,
                                // which do test it. The address key passed is the account address
                                // reached through the service, paired with each position.
                                oResult += oRouteAddress.GetRouteAddressInformation(
                                    oAcctService.Account.Address.AddressKey,
                                    oAcctServicePosition.Position);

                                // if there is a route addresses found
                                if (oRouteAddress.RouteAddressesKey > 1)
                                {
                                    // A kept key below 1 means no route has been chosen yet, so
                                    // the first found route is copied in whole. Only lookups whose
                                    // own key is above 1 reach this point, so a lookup that
                                    // returns a key of 1 or less is ignored.
                                    if (oRouteAddresses.RouteAddressesKey < 1)
                                    {
                                        // fill up the compoment fresh
                                        oRouteAddresses.CopyFrom(oRouteAddress);
                                    }
                                    else
                                    {
                                        // since there is already a route found, make sure the 
                                        // one being added is closer to now, than the first one
                                        // found.  If the new one being added is closer to now
                                        // replace the route addresses component.
                                        if (oRouteAddresses.Route.NextScheduledDateTime.CompareTo(
                                            oRouteAddress.Route.NextScheduledDateTime) > 0)
                                        {
                                            // reset the reading information
                                            oRouteAddresses.Clear();
                                            // CompareTo is positive when the kept route's next
                                            // scheduled time is later than the new one's. In that
                                            // case the kept component is cleared and refilled with
                                            // the earlier route. Example: kept route on day 10,
                                            // new route on day 4; the comparison is positive and
                                            // day 4 wins. With equal times, the route found first
                                            // is kept.
                                            oRouteAddresses.CopyFrom(oRouteAddress);
                                        }
                                    }
                                }

                            }
                        }
                    }

                    // The flag is saved after the walk whether or not every lookup succeeded.
                    // Later calls sharing this state therefore skip the search and rely on
                    // whatever oRouteAddresses already holds in CompList.
                    SaveStateValue(m_RouteSearched, true);
                }
                if (oResult.IsSuccess)
                {
                    // The CDR flag is set by the first positive count in this else-if chain. The
                    // order of the chain does not change the outcome because every branch sets the
                    // same flag. Only element 0 of each count array is examined.
                    if (CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
                    {
                        if (CDRBldgApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        }
                        else if (CDRBusLicApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        }                       
                        else if (CDRCaseApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        }                        
                        else if (CDRPlanApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        }                        
                        else if (CDRPojApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        }                        
                        else if (CDRTradeLicApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        } 
                        else if (CDRUseApplCounts[0] > 0)
                        {
                            bPPLatePaymentCharge = true;
                        }                                               
                    }
                    if (CurrentUser.HasPurchasedServerLicense(m_WorkManangement_Lic))
                    {

                    }                                                      
                }
                
                if (oResult.IsSuccess)
                {
                    // The next reading date row is shown only when a route was kept (key above 1)
                    // and its next scheduled time differs from NullDefault.DateTimeDefault, which
                    // the code treats as no date.
                    bool bDisplayRouteDate = false;
                    if (oRouteAddresses.RouteAddressesKey > 1 && 
                        oRouteAddresses.Route.NextScheduledDateTime != NullDefault.DateTimeDefault)
                    {
                        bDisplayRouteDate = true;
                    }

                    // Only setup control when there is data.
                    if (oPendSrvRequestCollection.Count > 0 || oPendAdjCollection.Count > 0
                        || oPendOneoffChgCollection.Count > 0 || oUnpostedPaymentCollection.Count > 0
                        || bDisplayRouteDate || bPPLatePaymentCharge || oPendingWorkOrderCollection.Count > 0 
                        || oPendingDepositChargeCollection.Count > 0 || oPendingRefundCollection.Count > 0 
                        || oPendingBillTypeMessageCollection.Count > 0 || oPendingDisputeCollection.Count > 0
                        || oPendDepAdjCollection.Count > 0 )
                    {
                        // The condition above includes the route date flag and the CDR flag, so
                        // either one alone builds the tile even when every collection is empty.
                        // The tile is created as ipsTilePanelItem and held through the
                        // ColorGroupArea type. Its ID, gaPendActivity, is the literal parent name
                        // used by every row below, so renaming it means changing each SetParent
                        // that uses it.
                        Welririx.UI.Web.Controls.ColorGroupArea objPendActGA = new Welririx.UI.Web.Controls.ipsTilePanelItem();
                        objPendActGA.ID = "gaPendActivity";
                        objPendActGA.Title = m_PendActivity;
                        objPendActGA.FollowsRightEdge = true;
                        objPendActGA.IconUrl = "pending";

                        // The saved section position is cast straight to the TitleBarColor enum.
                        // C# enum casts do no range check, so a position past the enum's members
                        // yields an unnamed value rather than an error.
                        objPendActGA.TitleColor = (Welririx.UI.Web.Controls.ColorGroupArea.TitleBarColor)iSectionPosition;
                        // The tile is added to the builder before any rows, because every row is
                        // later placed under it by name through SetParent.
                        oResult += p_objDynamicGUI.AddColorGroupArea(objPendActGA);

                        p_objDynamicGUI.SetParent("gaPendActivity");

                        // Pending Service Requests
                        if (oPendSrvRequestCollection.Count > 0 && oResult.IsSuccess)
                        {
                            // This section starts its counter at NullDefault.IntDefault, while
                            // every other section starts at 0. The cap check compares the counter
                            // for equality with numberOfPendingItems.
                            iPendActCounter = NullDefault.IntDefault;
                            foreach (Welririx.CRM.IServiceRequest oServiceRequest in oPendSrvRequestCollection)
                            {
                                #region declr
                                string sTxtTemplate = string.Empty;
                                string sHyperlinkSR = string.Empty;
                                string sScheduled = string.Empty;
                                #endregion
                               
                                // Each iteration first resets the parent to the tile. This makes
                                // the new row template, or the More row, go into the tile rather
                                // than inside the previous row's template, which was the last
                                // parent set.
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                // When the counter reaches numberOfPendingItems, a template with a
                                // single More label is added in place of the item and the loop
                                // breaks. The remaining service requests are left undrawn.
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingSR", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingSR");
                                    // The tooltip is a fixed string and is not built from
                                    // numberOfPendingItems. After the break the parent is left on
                                    // the More template; every later section sets its own parent
                                    // before adding anything, so that does not leak.
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingSR", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Service Requests...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }                                
                                // The row template has three placeholders, one for each label
                                // added under it: the SR number prefix, the description link and
                                // the schedule text. The template ID and the label IDs all embed
                                // ServiceRequestNumber, so distinct numbers give distinct control
                                // names.
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendSrvRequest_" + oServiceRequest.ServiceRequestNumber.ToString(), "{0}{1}{2}", m_TxtTemplate_Width, true, "BulletImage.gif");

                                if (oResult.IsSuccess)
                                {
                                    // Labels are given HTML text containing &nbsp;. Every
                                    // free-text value is therefore HtmlEncoded before it is joined
                                    // in.
                                    sHyperlinkSR = "SR#" + oServiceRequest.ServiceRequestNumber.ToString() + "&nbsp;";
                                    p_objDynamicGUI.SetParent("ttPendSrvRequest_" + oServiceRequest.ServiceRequestNumber.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblServiceRequest_Pre" + oServiceRequest.ServiceRequestNumber.ToString(), sHyperlinkSR, string.Empty, true);                                    
                                }
                                if (oResult.IsSuccess)
                                {
                                    // Display  the Request Description  or Request Type
                                    if (oServiceRequest.RequestType.RequestDescription.Length > 0)
                                    {
                                        // The request description is used when its Length is above
                                        // 0; otherwise the request type text is shown. Length is
                                        // read directly, so a null description would throw
                                        // NullReferenceException before the fallback is reached.
                                        sTxtTemplate = HttpUtility.HtmlEncode(oServiceRequest.RequestType.RequestDescription);
                                    }
                                    else
                                    {
                                        sTxtTemplate = HttpUtility.HtmlEncode(oServiceRequest.RequestType.RequestType); 
                                    }
                                    p_objDynamicGUI.SetParent("ttPendSrvRequest_" + oServiceRequest.ServiceRequestNumber.ToString());
                                    // Only this middle label carries a handler name,
                                    // OnViewServiceRequest. The prefix and schedule labels pass
                                    // string.Empty.
                                    oResult += p_objDynamicGUI.AddLabel("lblServiceRequest_" + oServiceRequest.ServiceRequestNumber.ToString(), sTxtTemplate, "OnViewServiceRequest", true);
                                }
                                if (oResult.IsSuccess)
                                {
                                    
                                    // A ScheduledStartDateTime equal to
                                    // NullDefault.DateTimeDefault is shown as unscheduled. Any
                                    // other value is formatted through DisplayDate after the words
                                    // "scheduled for".
                                    if (oServiceRequest.ScheduledStartDateTime.CompareTo(NullDefault.DateTimeDefault) == 0)
                                    {
                                        sScheduled = "&nbsp;unscheduled";
                                    }
                                    else
                                    {
                                        sScheduled = "&nbsp;scheduled for " + DisplayDate(oServiceRequest.ScheduledStartDateTime);
                                    }
                                    p_objDynamicGUI.SetParent("ttPendSrvRequest_" + oServiceRequest.ServiceRequestNumber.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblServiceRequest_" + oServiceRequest.ServiceRequestNumber.ToString() + "Txt", sScheduled, string.Empty, true);

                                }
                                // Only rows that got past the cap check are counted; the break
                                // above leaves the loop before this increment.
                                iPendActCounter++;
                            }
                        }
                        /// Pending Payments
                        if (oUnpostedPaymentCollection.Count > 0 && oResult.IsSuccess)
                        {
                            // Unposted payments restart the counter at 0, so each category gets
                            // its own cap instead of sharing one with the service requests.
                            iPendActCounter = 0;
                            foreach (IPayment oUnsavedPay in oUnpostedPaymentCollection)
                            {

                                #region declr
                              
                                string sTxtTemplate = string.Empty;
                                string sHyperlinkPayment = string.Empty;
                                #endregion
                              
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                // The cap is checked before a row is drawn, so the More row
                                // appears only when an item beyond the cap exists. Example with
                                // numberOfPendingItems of 3 and five payments: counters 0, 1 and 2
                                // draw rows, then the fourth iteration sees 3, adds the More row
                                // and breaks. With exactly three payments, three rows are drawn
                                // and no More row appears.
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingPayments", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingPayments");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingPayments", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Payments...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                // Payment rows use two placeholders. The first is the amount
                                // label, which carries the OnClickPaymentAmt handler; the second
                                // is the received-date text.
                                oResult += p_objDynamicGUI.AddTextTemplate("ttUnpostedPayment_" + oUnsavedPay.PaymentKey.ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    // The amount is formatted with the en-US currency pattern from
                                    // oNumFormatInfo. The result contains no free text, so it is
                                    // not HTML-encoded.
                                    sHyperlinkPayment = oUnsavedPay.Amount.ToString("C", oNumFormatInfo);
                                    p_objDynamicGUI.SetParent("ttUnpostedPayment_" + oUnsavedPay.PaymentKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblUnpostedPaymentAmt_" + oUnsavedPay.PaymentKey.ToString(), sHyperlinkPayment, "OnClickPaymentAmt", true);                                   
                                }
                                if (oResult.IsSuccess)
                                {
                                    // The date text comes from DisplayDate on ReceivedDateTime and
                                    // is wrapped in fixed words joined by &nbsp;. No encoding is
                                    // applied to it.
                                    sTxtTemplate = "&nbsp;payment received " + DisplayDate(oUnsavedPay.ReceivedDateTime) + "&nbsp;unposted";
                                    p_objDynamicGUI.SetParent("ttUnpostedPayment_" + oUnsavedPay.PaymentKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblUnpostedPaymentDate_" + oUnsavedPay.PaymentKey.ToString(), sTxtTemplate, string.Empty, true);                                    
                                }
                                iPendActCounter++;
                            }
                        }

                        /// Pending Account Adjustments
                        if (oPendAdjCollection.Count > 0 && oResult.IsSuccess)
                        {
                            iPendActCounter = 0;
                            string strAdjustmentKey = NullDefault.StringDefault;
                            // AddAllParentAdjustments is given the collection before the query
                            // runs. The LINQ query is deferred, so it reads the collection as it
                            // stands when the foreach starts, which is after that call.
                            this.AddAllParentAdjustments(oPendAdjCollection);
                            // Only adjustments whose IsChildAdjustment is false are listed, newest
                            // AddedDateTime first. When the cap is hit, the oldest adjustments are
                            // the ones left out.
                            var data = from x in oPendAdjCollection.Cast<IAdjustment>()
                                       where x.IsChildAdjustment == false
                                       orderby x.AddedDateTime descending
                                       select x;
                            foreach (IAdjustment oPendAdj in data)
                            {
                                // The key string is computed once per adjustment and reused for
                                // the row template ID and both label IDs.
                                strAdjustmentKey = oPendAdj.AdjustmentKey.ToString();
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingAdjustmts", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingAdjustmts");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingAdjustmts", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Adjustments...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendAdj_" + strAdjustmentKey, "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    sbHTML.Clear();
                                    sbHTML.Append(oPendAdj.Amount.ToString("C", oNumFormatInfo));
                                    // Parent adjustments get the caption loaded under
                                    // ADJUSTMENTPACKAGETITLEDynamicCaption; others get the one
                                    // loaded under ADJUSTMENTTITLEDynamicCaption. Both branches
                                    // build the same shape: amount, &nbsp;, caption, &nbsp;, then
                                    // the HTML-encoded type code.
                                    if (oPendAdj.IsParentAdjustment == true)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(ServerApplication.Strings.LoadLocalString(
                                            "ADJUSTMENTPACKAGETITLEDynamicCaption",
                                            this));
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendAdj.AdjustmentTypeSetup.Code));
                                    }
                                    else
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(ServerApplication.Strings.LoadLocalString(
                                            "ADJUSTMENTTITLEDynamicCaption",
                                            this));
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendAdj.AdjustmentTypeSetup.Code));
                                    }
                                    p_objDynamicGUI.SetParent("ttPendAdj_" + strAdjustmentKey);
                                    // The amount-and-code label is the clickable one, with handler
                                    // OnClickAdjustmentInfoViewer. The status label below passes
                                    // string.Empty.
                                    oResult += p_objDynamicGUI.AddLabel("lblAdjustmentAmt_" + strAdjustmentKey, sbHTML.ToString(), "OnClickAdjustmentInfoViewer", true);                                  
                                }
                                if (oResult.IsSuccess)
                                {
                                    sbHTML.Clear();
                                    // Three approval states get wording: PendingApproval, Approved
                                    // and PreApproved. Any other status leaves the builder empty
                                    // after Clear, and the label is still added with empty text,
                                    // so the template's second placeholder is always filled.
                                    // Enum.CompareTo needs Status to be an ApprovalStatus; a
                                    // different enum type makes it throw ArgumentException.
                                    if (((System.Enum)oPendAdj.Status).CompareTo(ApprovalStatus.PendingApproval) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendAdj.AdjustmentTypeSetup.PrintText));
                                        sbHTML.Append("&nbsp;submitted for approval");
                                    }
                                    else if (((System.Enum)oPendAdj.Status).CompareTo(ApprovalStatus.Approved) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendAdj.AdjustmentTypeSetup.PrintText));
                                        sbHTML.Append("&nbsp;approved but unbilled");
                                    }
                                    else if (((System.Enum)oPendAdj.Status).CompareTo(ApprovalStatus.PreApproved) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendAdj.AdjustmentTypeSetup.PrintText));
                                        sbHTML.Append("&nbsp;Pre-Approved but unbilled");
                                    }
                                    p_objDynamicGUI.SetParent("ttPendAdj_" + strAdjustmentKey);
                                    oResult += p_objDynamicGUI.AddLabel("lblAdjustmentText_" + strAdjustmentKey, sbHTML.ToString(), string.Empty, true);                                    
                                }
                                // The counter advances once per parent-level adjustment drawn.
                                // Child adjustments were filtered out of the query, so they never
                                // count toward the cap.
                                iPendActCounter++;
                            }
                        }
                        #region Deposit Adjustments
                        if (oPendDepAdjCollection.Count > 0 && oResult.IsSuccess)
                        {
                            // Deposit adjustments are listed in collection order, with no filter
                            // or sort, unlike account adjustments. They use the fixed words
                            // "Deposit Adjustment" rather than a caption loaded from local
                            // strings.
                            iPendActCounter = 0;

                            foreach (IDepositAdjustment oPendDepAdj in oPendDepAdjCollection)
                            {
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingDepAdjustmts", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingDepAdjustmts");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingDepAdjustmts", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Deposit Adjustments...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendDepAdj_" + oPendDepAdj.DepositAdjustmentKey.ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    sbHTML.Clear();
                                    sbHTML.Append(oPendDepAdj.Amount.ToString("C", oNumFormatInfo));
                                    sbHTML.Append("&nbsp;Deposit Adjustment&nbsp;");
                                    sbHTML.Append(HttpUtility.HtmlEncode(oPendDepAdj.AdjustmentTypeSetup.Code));
                                    
                                    p_objDynamicGUI.SetParent("ttPendDepAdj_" + oPendDepAdj.DepositAdjustmentKey.ToString());
                                    // The amount label carries OnClickDepositAdjustmentInfoViewer.
                                    // Row and label IDs embed DepositAdjustmentKey.
                                    oResult += p_objDynamicGUI.AddLabel("lblDepAdjustmentAmt_" + oPendDepAdj.DepositAdjustmentKey.ToString(), sbHTML.ToString(), "OnClickDepositAdjustmentInfoViewer", true);
                                }
                                if (oResult.IsSuccess)
                                {
                                    sbHTML.Clear();
                                    
                                    // Same status mapping as account adjustments. An unlisted
                                    // status produces an empty status label.
                                    if (((System.Enum)oPendDepAdj.Status).CompareTo(ApprovalStatus.PendingApproval) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendDepAdj.AdjustmentTypeSetup.PrintText));
                                        sbHTML.Append("&nbsp;submitted for approval");
                                    }
                                    else if (((System.Enum)oPendDepAdj.Status).CompareTo(ApprovalStatus.Approved) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendDepAdj.AdjustmentTypeSetup.PrintText));
                                        sbHTML.Append("&nbsp;approved but unbilled");
                                    }
                                    else if (((System.Enum)oPendDepAdj.Status).CompareTo(ApprovalStatus.PreApproved) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oPendDepAdj.AdjustmentTypeSetup.PrintText));
                                        sbHTML.Append("&nbsp;Pre-Approved but unbilled");
                                    }
                                    p_objDynamicGUI.SetParent("ttPendDepAdj_" + oPendDepAdj.DepositAdjustmentKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblDepAdjustmentText_" + oPendDepAdj.DepositAdjustmentKey.ToString(), sbHTML.ToString(), string.Empty, true);
                                }
                                iPendActCounter++;
                            }
                        }
                        #endregion



                        /// Pending Oneoff Charge
                        if (oPendOneoffChgCollection.Count > 0 && oResult.IsSuccess)
                        {
                            // For one-off charges, the two string locals are declared once outside
                            // the loop and overwritten for each charge.
                            iPendActCounter = 0;

                            #region declr
                            string sHyperlinkOOC = string.Empty;
                            string sTxtTemplate = string.Empty;
                            #endregion
                          
                            foreach (IOneoffCharge oPendOOC in oPendOneoffChgCollection)
                            {
                              
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingOOC", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingOOC");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingOOC", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending One-off Charges...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendOneoffCharge_" + oPendOOC.OneoffChargeKey.ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    // The amount text for a one-off charge has no handler. The
                                    // second label, the encoded LineItemSetup code, is the one
                                    // that carries OnClickOneoffChargeInfoViewer.
                                    sHyperlinkOOC = oPendOOC.Amount.ToString("C", oNumFormatInfo) + "&nbsp;unbilled One-off Charge -&nbsp;";
                                    p_objDynamicGUI.SetParent("ttPendOneoffCharge_" + oPendOOC.OneoffChargeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblOneoffCharge_" + oPendOOC.OneoffChargeKey.ToString(), sHyperlinkOOC, string.Empty, true); 
                                }
                                if (oResult.IsSuccess)
                                {
                                    sTxtTemplate = HttpUtility.HtmlEncode(oPendOOC.LineItemSetup.Code);
                                    p_objDynamicGUI.SetParent("ttPendOneoffCharge_" + oPendOOC.OneoffChargeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblChargeText_" + oPendOOC.OneoffChargeKey.ToString(), sTxtTemplate, "OnClickOneoffChargeInfoViewer", true);
                                }
                                iPendActCounter++;
                            }
                        }
                        /// Pending Deposit Charge
                        if (oPendingDepositChargeCollection.Count > 0 && oResult.IsSuccess)
                        {
                            iPendActCounter = 0;

                            #region declr
                            string sHyperlinkDepChg = string.Empty;
                            string sTxtTemplate = string.Empty;
                            #endregion
                            
                            foreach (IDepositCharge oPendDepChg in oPendingDepositChargeCollection)
                            {
                               
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingDepCharges", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingDepCharges");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingDepCharges", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Deposit Charges...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendDepCharge_" + oPendDepChg.DepositChargeKey.ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    // Deposit charges mirror one-off charges: fixed amount text
                                    // first, then the encoded line item code as the clickable
                                    // label with OnClickDepositChargeInfoViewer.
                                    sHyperlinkDepChg = oPendDepChg.Amount.ToString("C", oNumFormatInfo) + "&nbsp;unbilled Deposit Charge -&nbsp;";
                                    p_objDynamicGUI.SetParent("ttPendDepCharge_" + oPendDepChg.DepositChargeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblDepCharge_" + oPendDepChg.DepositChargeKey.ToString(), sHyperlinkDepChg, string.Empty, true); 
                                }
                                if (oResult.IsSuccess)
                                {
                                    sTxtTemplate = HttpUtility.HtmlEncode(oPendDepChg.LineItemSetup.Code);
                                    p_objDynamicGUI.SetParent("ttPendDepCharge_" + oPendDepChg.DepositChargeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblDepChargeText_" + oPendDepChg.DepositChargeKey.ToString(), sTxtTemplate, "OnClickDepositChargeInfoViewer", true);
                                }
                                iPendActCounter++;
                            }
                        }
                        /// Pending Deposit Refund
                        if (oPendingRefundCollection.Count > 0 && oResult.IsSuccess)
                        {
                            iPendActCounter = 0;

                            #region declr
                            // The refund key string is refreshed at the top of each iteration and
                            // used in every control ID for that row.
                            string sRefundKey = NullDefault.StringDefault;
                            #endregion
                           

                                foreach (IRefund oRefund in oPendingRefundCollection)
                            {
                                sRefundKey = oRefund.RefundKey.ToString();
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingRefunds", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingRefunds");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingRefunds", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Refunds...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendRefund_" + sRefundKey, "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    sbHTML.Clear();
                                    // Refunds show RefundAmount rather than Amount, followed by
                                    // the caption loaded under REFUNDTITLEDynamicCaption and a
                                    // trailing &nbsp;. This amount label carries
                                    // OnClickRefundAmount.
                                    sbHTML.Append(oRefund.RefundAmount.ToString("C", oNumFormatInfo));
                                    sbHTML.Append("&nbsp;");
                                    sbHTML.Append(ServerApplication.Strings.LoadLocalString(
                                        "REFUNDTITLEDynamicCaption",
                                        this));
                                    sbHTML.Append("&nbsp;");
                                    p_objDynamicGUI.SetParent("ttPendRefund_" + sRefundKey);
                                    oResult += p_objDynamicGUI.AddLabel("lblRefundAmt_" + sRefundKey, sbHTML.ToString(), "OnClickRefundAmount", true);                                   
                                }
                                if (oResult.IsSuccess)
                                {
                                    sbHTML.Clear();
                                    // Refund status wording uses RefundLineItemSetup.PrintText
                                    // with the same three approval states as the adjustments. Any
                                    // other status gives an empty label.
                                    if (((System.Enum)oRefund.Status).CompareTo(ApprovalStatus.PendingApproval) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oRefund.RefundLineItemSetup.PrintText));
                                        sbHTML.Append("&nbsp;submitted for approval");
                                    }
                                    else if (((System.Enum)oRefund.Status).CompareTo(ApprovalStatus.Approved) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oRefund.RefundLineItemSetup.PrintText));
                                        sbHTML.Append("&nbsp;approved but unbilled");
                                    }
                                    else if (((System.Enum)oRefund.Status).CompareTo(ApprovalStatus.PreApproved) == 0)
                                    {
                                        sbHTML.Append("&nbsp;");
                                        sbHTML.Append(HttpUtility.HtmlEncode(oRefund.RefundLineItemSetup.PrintText));
                                        sbHTML.Append("&nbsp;Pre-Approved but unbilled");
                                    }
                                    p_objDynamicGUI.SetParent("ttPendRefund_" + sRefundKey);
                                    oResult += p_objDynamicGUI.AddLabel("lblRefundText_" + sRefundKey, sbHTML.ToString(), string.Empty, true);                                    
                                }
                                iPendActCounter++;
                            }
                        }
                        /// Pending Work Orders
                        if (oPendingWorkOrderCollection.Count > 0 && oResult.IsSuccess)
                        {
                            // Work orders restart the counter at 0 and are drawn in collection
                            // order.
                            iPendActCounter = 0;
                            foreach (Welririx.WorkManagement.IWorkOrder oUncompWO in oPendingWorkOrderCollection)
                            {

                                #region declr
                                string sWOLink = NullDefault.StringDefault;
                                string sActCode = NullDefault.StringDefault;
                                string sScheduled = NullDefault.StringDefault;
                                #endregion
                             
                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingWO", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingWO");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingWO", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Work Orders...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                // string.Format inserts its arguments verbatim without reparsing
                                // them, so this call yields the literal template "{0}{1}{2}".
                                // These are the same three placeholders as the service request
                                // rows: work order number, activity code link and schedule text.
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendWO_" + oUncompWO.WorkOrderNumber.ToString(), string.Format("{0}{1}{2}", "{0}", "{1}", "{2}"), m_TxtTemplate_Width, true, "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    sWOLink = "WO#" + oUncompWO.WorkOrderNumber.ToString() + "&nbsp;";
                                    p_objDynamicGUI.SetParent("ttPendWO_" + oUncompWO.WorkOrderNumber.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendWO_Pre" + oUncompWO.WorkOrderNumber.ToString(), sWOLink, string.Empty, true);
                                }
                                if (oResult.IsSuccess)
                                {
                                    // The activity code is HTML-encoded and becomes the clickable
                                    // label, with handler OnClickWO.
                                    sActCode = HttpUtility.HtmlEncode(oUncompWO.Activity.ActivityCode);
                                    p_objDynamicGUI.SetParent("ttPendWO_" + oUncompWO.WorkOrderNumber.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendWO_" + oUncompWO.WorkOrderNumber.ToString(), sActCode, "OnClickWO", true);
                                }
                                if (oResult.IsSuccess)
                                {
                                    // As with service requests, a ScheduledDateTime equal to
                                    // NullDefault.DateTimeDefault shows as unscheduled.
                                    if (oUncompWO.ScheduledDateTime.CompareTo(NullDefault.DateTimeDefault) == 0)
                                    {
                                        sScheduled = "&nbsp;unscheduled";
                                    }
                                    else
                                    {
                                        sScheduled = "&nbsp;scheduled for " + DisplayDate(oUncompWO.ScheduledDateTime);
                                    }
                                    p_objDynamicGUI.SetParent("ttPendWO_" + oUncompWO.WorkOrderNumber.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendWOTxt_" + oUncompWO.WorkOrderNumber.ToString(), sScheduled, string.Empty, true);
                                }
                                iPendActCounter++;                                                               
                            }
                        }

                        if (oResult.IsSuccess)
                        {
                            /// Route readings
                            if (bDisplayRouteDate)
                            {
                                // The next reading date is a single row with no cap.
                                // bDisplayRouteDate was only set when the route's
                                // NextScheduledDateTime differs from the default, so DisplayDate
                                // always receives a real date here.
                                p_objDynamicGUI.SetParent("gaPendActivity");

                                oResult += p_objDynamicGUI.AddTextTemplate("ttNextReadingDate", "{0}",
                                                                          m_TxtTemplate_Width,
                                                                          true,
                                                                          "BulletImage.gif");
                                if (oResult.IsSuccess)
                                {
                                    p_objDynamicGUI.SetParent("ttNextReadingDate");

                                    oResult += p_objDynamicGUI.AddLabel("lblNextReadingDate",
                                        "Next Reading Date " +
                                        DisplayDate(oRouteAddresses.Route.NextScheduledDateTime),
                                        string.Empty, true);
                                }
                            }
                        }
                        /// Pending Disputes
                        if (oResult.IsSuccess)
                        {
                            // Disputes have no Count check; an empty collection simply skips the
                            // loop. The counter reset happens only when the earlier sections
                            // succeeded.
                            iPendActCounter = 0;                           
                            
                            foreach (IDispute oDispute in oPendingDisputeCollection)
                            {
                               
                                #region declr
                                string sHyperLinkType = string.Empty;
                                string sHyperLink = string.Empty;
                                string sHyperLinkTxt = string.Empty;
                                string sHyperlinkAssign = string.Empty;
                                #endregion

                                p_objDynamicGUI.SetParent("gaPendActivity");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingDisputes", "{0}", m_TxtTemplate_Width, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingDisputes");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingDisputes", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Disputes...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                // The dispute type is chosen in the order bill, line item,
                                // payment, taking the first whose key is above 1; the line item
                                // key is compared as a long. When none qualifies, sHyperLinkType
                                // stays empty and an empty first label is still added.
                                if (oDispute.Bill.BillKey > 1)
                                {
                                    sHyperLinkType = "Disputed Bill" + "&nbsp;";
                                }
                                else if (oDispute.LineItem.LineItemKey > 1L)
                                {
                                    sHyperLinkType = "Disputed Line Item" + "&nbsp;";
                                }
                                else if (oDispute.Payment.PaymentKey > 1) 
                                {
                                    sHyperLinkType = "Disputed Payment" + "&nbsp;";
                                }
                                // Dispute rows use four placeholders: type, encoded dispute code
                                // (OnClickPendingDispute), assignment text, and encoded assignee
                                // name (OnClickDisputeAssignee). After each label the parent is
                                // set back to the tile.
                                oResult += p_objDynamicGUI.AddTextTemplate("ttPendingDispute_" + oDispute.DisputeKey.ToString(), "{0}{1}{2}{3}", m_TxtTemplate_Width, true, "BulletImage.gif");

                                if (oResult.IsSuccess)
                                {
                                    p_objDynamicGUI.SetParent("ttPendingDispute_" + oDispute.DisputeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendingDispute_Type_" + oDispute.DisputeKey.ToString(), sHyperLinkType, string.Empty, true);
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                }
                                if (oResult.IsSuccess)
                                {
                                    sHyperLink = HttpUtility.HtmlEncode(oDispute.DisputeCode.Code);
                                    p_objDynamicGUI.SetParent("ttPendingDispute_" + oDispute.DisputeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendingDispute_" + oDispute.DisputeKey.ToString(), sHyperLink, "OnClickPendingDispute", true);
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                }
                                if (oResult.IsSuccess)
                                {
                                    // IsNullRec on AssignedTo selects the unassigned wording.
                                    // Otherwise the text reads "on", the assignment date, then
                                    // "assigned to". The assignee label that follows is added in
                                    // both cases and shows whatever Name returns.
                                    if (oDispute.AssignedTo.IsNullRec)
                                    {
                                        sHyperLinkTxt = "&nbsp;unassigned&nbsp;";
                                    }
                                    else
                                    {
                                        sHyperLinkTxt = "&nbsp;on " + DisplayDate(oDispute.AssignedDateTime) + " assigned to&nbsp;";
                                    }
                                    p_objDynamicGUI.SetParent("ttPendingDispute_" + oDispute.DisputeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendingDispute_" + oDispute.DisputeKey.ToString() + "Txt", sHyperLinkTxt, string.Empty, true);
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                }
                                if (oResult.IsSuccess)
                                {
                                    sHyperlinkAssign = HttpUtility.HtmlEncode(oDispute.AssignedTo.Name);
                                    p_objDynamicGUI.SetParent("ttPendingDispute_" + oDispute.DisputeKey.ToString());
                                    oResult += p_objDynamicGUI.AddLabel("lblPendingDispute_assign_" + oDispute.DisputeKey.ToString(), sHyperlinkAssign, "OnClickDisputeAssignee", true);
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                }
                                iPendActCounter++;
                            }                           
                        }
                        // Open CDR applications are drawn only when the flag was set earlier,
                        // which also required the CDR billing license. Each of the seven
                        // categories is drawn only when its own count array's first element is
                        // positive. Each reads its own named table from the same DataSet, has its
                        // own cap and counter reset, and uses its own key column in every control
                        // ID.
                        if (bPPLatePaymentCharge)
                        {
                            DataSet OpenCDR = new DataSet();
                            // The DataSet comes from view state under m_OpenCDRAppl_ds. The empty
                            // DataSet and DataTable created just before are replaced before they
                            // are used.
                            OpenCDR = (DataSet)this.GetStateValue(m_OpenCDRAppl_ds);
                            DataTable dtOpenCDR = new DataTable();
                            // Building applications read table CDRBuilding, keyed by APBLDGKEY.
                            // APNO and Code go into the link text, and APDTTM is the applied date.
                            if (CDRBldgApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRBuilding"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {                                    
                                    #region declr
                                    string sApplLink = string.Empty;                                   
                                    string AppliedDate = string.Empty;                                    
                                    #endregion
                                
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingBldg", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingBldg");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingBldg", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Building Permits...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_Bldg_" + row["APBLDGKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {                                        
                                        // APNO and Code are converted with ToString and
                                        // HTML-encoded. The link label carries
                                        // OnClickCDRApplication, which every CDR category shares.
                                        sApplLink = "Building Application " + HttpUtility.HtmlEncode(row["APNO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_Bldg_" + row["APBLDGKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Bldg_" + row["APBLDGKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        // The applied date is added only when the column's text
                                        // differs from NullDefault.StringDefault. The value is
                                        // then unboxed with a direct DateTime cast, so the column
                                        // must hold a DateTime. When the check fails, the label is
                                        // still added with empty text.
                                        if (row["APDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_Bldg_" + row["APBLDGKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Bldg_ApplDateTime" + row["APBLDGKEY"].ToString(), AppliedDate, string.Empty, true);                                        
                                    }                                    
                                    iPendActCounter++;
                                }
                            }
                            // Planning applications follow the building pattern, with table
                            // CDRPlanning and key APPLANKEY. The drawing order of CDR categories
                            // here differs from the order of the flag check above.
                            if (CDRPlanApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRPlanning"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {                                    
                                    #region declr
                                    string sApplLink = string.Empty;                                   
                                    string AppliedDate = string.Empty;                                    
                                    #endregion
                                
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingPlannings", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingPlannings");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingPlannings", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Planning Applications...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_Plan_" + row["APPLANKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {                                        
                                        sApplLink = "Planning Application " + HttpUtility.HtmlEncode(row["APNO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_Plan_" + row["APPLANKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Plan_" + row["APPLANKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if (row["APDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_Plan_" + row["APPLANKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Plan_ApplDateTime" + row["APPLANKEY"].ToString(), AppliedDate, string.Empty, true);                                        
                                    }                                    
                                    iPendActCounter++;
                                }
                            }
                            // Project applications use table CDRProject and key APPROJKEY, with
                            // the same APNO, Code and APDTTM columns.
                            if (CDRPojApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRProject"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {                                    
                                    #region declr
                                    string sApplLink = string.Empty;                                   
                                    string AppliedDate = string.Empty;                                    
                                    #endregion
                                
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingProjects", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingProjects");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingProjects", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Project Applications...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_Proj_" + row["APPROJKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {                                        
                                        sApplLink = "Project Application " + HttpUtility.HtmlEncode(row["APNO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_Proj_" + row["APPROJKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Proj_" + row["APPROJKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if (row["APDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_Proj_" + row["APPROJKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Proj_ApplDateTime" + row["APPROJKEY"].ToString(), AppliedDate, string.Empty, true);                                        
                                    }                                    
                                    iPendActCounter++;
                                }
                            }
                            // Code enforcement cases use table CDRCodeEnforcement, key APCASEKEY
                            // and the CASEDTTM column. The date is shown as "opened" rather than
                            // "applied", and the link text starts with "Case".
                            if (CDRCaseApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRCodeEnforcement"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {                                    
                                    #region declr
                                    string sApplLink = string.Empty;                           
                                    string AppliedDate = string.Empty;                                    
                                    #endregion

                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingEnforcemts", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingEnforcemts");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingEnforcemts", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Code Enforcements...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_Case_" + row["APCASEKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {
                                        sApplLink = "Case " + HttpUtility.HtmlEncode(row["APNO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_Case_" + row["APCASEKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Case_" + row["APCASEKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if (row["CASEDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;opened " + DisplayDate((DateTime)row["CASEDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_Case_" + row["APCASEKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Case_ApplDateTime" + row["APCASEKEY"].ToString(), AppliedDate, string.Empty, true);                                        
                                    }                                   
                                    iPendActCounter++;
                                }
                            }
                            // Business licenses use table CDRBusinessLicense and key APLICKEY.
                            // They read LICENSENO and LICENSEDTTM in place of APNO and APDTTM.
                            if (CDRBusLicApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRBusinessLicense"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {
                                    #region declr
                                    string sApplLink = string.Empty;                                    
                                    string AppliedDate = string.Empty; 
                                    #endregion
                                
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingBusLics", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingBusLics");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingBusLics", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Business Licenses...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_BusLic_" + row["APLICKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {
                                        sApplLink = "License " + HttpUtility.HtmlEncode(row["LICENSENO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_BusLic_" + row["APLICKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_BusLic_" + row["APLICKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if (row["LICENSEDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;applied " + DisplayDate((DateTime)row["LICENSEDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_BusLic_" + row["APLICKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_BusLic_ApplDateTime" + row["APLICKEY"].ToString(), AppliedDate, string.Empty, true);
                                    }                                   
                                    iPendActCounter++;
                                }
                            }
                            // Trade licenses use table CDRTradeLicense and key APTRADEKEY, with
                            // the same LICENSENO and LICENSEDTTM columns as business licenses.
                            if (CDRTradeLicApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRTradeLicense"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {                                    
                                    #region declr
                                    string sApplLink = string.Empty;                                    
                                    string AppliedDate = string.Empty; 
                                    #endregion
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingTradeLics", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingTradeLics");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingTradeLics", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Trade Licenses...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_TradeLic_" + row["APTRADEKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {
                                        sApplLink = "Trade License " + HttpUtility.HtmlEncode(row["LICENSENO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_TradeLic_" + row["APTRADEKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_TradeLic_" + row["APTRADEKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if (row["LICENSEDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;applied " + DisplayDate((DateTime)row["LICENSEDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_TradeLic_" + row["APTRADEKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_TradeLic_ApplDateTime" + row["APTRADEKEY"].ToString(), AppliedDate, string.Empty, true);                                        
                                    }                                    
                                    iPendActCounter++;
                                }
                            }
                            // Use applications use table CDRUse and key APUSEKEY, with the APNO
                            // and APDTTM columns.
                            if (CDRUseApplCounts[0] > 0)
                            {
                                dtOpenCDR = OpenCDR.Tables["CDRUse"];
                                iPendActCounter = 0;
                                foreach (DataRow row in dtOpenCDR.Rows)
                                {
                                    #region declr
                                    string sApplLink = string.Empty;                                   
                                    string AppliedDate = string.Empty; 
                                    #endregion
                                    
                                    p_objDynamicGUI.SetParent("gaPendActivity");
                                    if (iPendActCounter.Equals(numberOfPendingItems))
                                    {
                                        oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingUse", "{0}", m_TxtTemplate_Width, false);
                                        p_objDynamicGUI.SetParent("txtTplMorePendingUse");
                                        oResult += p_objDynamicGUI.AddLabel("lblMorePendingUse", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Use Applications...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                        break;
                                    }
                                    oResult += p_objDynamicGUI.AddTextTemplate("ttCDROpen_Use_" + row["APUSEKEY"].ToString(), "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                    if (oResult.IsSuccess)
                                    {
                                        sApplLink = "Use Application " + HttpUtility.HtmlEncode(row["APNO"].ToString()) + " " + HttpUtility.HtmlEncode(row["Code"].ToString());
                                        p_objDynamicGUI.SetParent("ttCDROpen_Use_" + row["APUSEKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Use_" + row["APUSEKEY"].ToString(), sApplLink, "OnClickCDRApplication", true);
                                    }
                                    if (oResult.IsSuccess)
                                    {
                                        if (row["APDTTM"].ToString() != NullDefault.StringDefault)
                                        {
                                            AppliedDate = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
                                        }
                                        p_objDynamicGUI.SetParent("ttCDROpen_Use_" + row["APUSEKEY"].ToString());
                                        oResult += p_objDynamicGUI.AddLabel("lblCDR_Use_ApplDateTime" + row["APUSEKEY"].ToString(), AppliedDate, string.Empty, true);
                                    }                                    
                                    iPendActCounter++;
                                }
                            }                           
                        }                        
                        /// Pending Bill Messages
                        if (oPendingBillTypeMessageCollection.Count > 0 && oResult.IsSuccess)
                        {
                            // Bill messages are laid out differently from the other sections. A
                            // full-width header row comes first, then a separate GroupArea whose
                            // positioned controls form a two-column grid with one row per message.
                            p_objDynamicGUI.SetParent("gaPendActivity");
                            oResult += p_objDynamicGUI.AddTextTemplate("ttBillMessage", "{0}", m_TxtTemplate_FullWidth, true, "BulletImage.gif");
                            p_objDynamicGUI.SetParent("ttBillMessage");
                            oResult += p_objDynamicGUI.AddLabel("lblBillMessage", "Bill Messages", string.Empty, true);
                            int iRowNum = 0;                                 
                            p_objDynamicGUI.SetParent("gaPendActivity");
                            // The GroupArea is filled directly through PositionedControls rather
                            // than through the builder. It is handed to the builder with
                            // AddGroupArea only after the loop.
                            Welririx.UI.Web.Controls.GroupArea oBillGroupArea = new Welririx.UI.Web.Controls.GroupArea();
                            oBillGroupArea.ID = "gaBillGroupArea";
                            oBillGroupArea.Height = Unit.Pixel(10); 
                            iPendActCounter = 0;
                            
                            foreach (IBillTypeMessagesSetup oBillTypeMessages in oPendingBillTypeMessageCollection)
                            {

                                #region declr
                              
                                string sHL = string.Empty;
                                string sTxtTemplate = string.Empty;
                                #endregion
                                
                                // The More row for bill messages is added through the builder
                                // under the parent name gaBillGroupArea. The message rows
                                // themselves go into oBillGroupArea.PositionedControls.
                                p_objDynamicGUI.SetParent("gaBillGroupArea");
                                if (iPendActCounter.Equals(numberOfPendingItems))
                                {
                                    oResult += p_objDynamicGUI.AddTextTemplate("txtTplMorePendingBillMsgs", "{0}", m_TxtTemplate_FullWidth, false);
                                    p_objDynamicGUI.SetParent("txtTplMorePendingBillMsgs");
                                    oResult += p_objDynamicGUI.AddLabel("lblMorePendingBillMsgs", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;More pending Bill Messages...", string.Empty, true, DynamicGUI.ControlAlignment.None, true, m_TxtTemplate_Width, "There are more than 20 items in this category.");
                                    break;
                                }
                                if (oResult.IsSuccess)
                                {
                                    sHL = "Bill Message";
                                    // Column 1 of row iRowNum holds a fixed "Bill Message" link
                                    // label with handler OnClickBillMessageEdit and CSS class
                                    // HtmlLink. Both IDs embed BillTypeMessagesSetupKey.
                                    Welririx.UI.Web.Controls.TextTemplate txtTplBillMessageLink = new Welririx.UI.Web.Controls.TextTemplate();
                                    txtTplBillMessageLink.ID = "ttBillMessageLink" + oBillTypeMessages.BillTypeMessagesSetupKey.ToString();
                                    txtTplBillMessageLink.Template = "{0}";                                    
                                    txtTplBillMessageLink.Width  = Unit.Pixel(85);
                                    Welririx.UI.Web.Controls.Label oBillMessageLink = new Welririx.UI.Web.Controls.Label();
                                    oBillMessageLink.ID = "lblPendBillMessageLink_" + oBillTypeMessages.BillTypeMessagesSetupKey.ToString();
                                    oBillMessageLink.Text = sHL;
                                    oBillMessageLink.InfoViewer = "OnClickBillMessageEdit";
                                    oBillMessageLink.Width = Unit.Pixel(75);              
                                    oBillMessageLink.CssClass = "HtmlLink";
                                    oBillMessageLink.SetInnerHtml = true;
                                    txtTplBillMessageLink.Labels.Add(oBillMessageLink);
                                    oBillGroupArea.PositionedControls.AddAtPosition(txtTplBillMessageLink, 1, iRowNum);                                    
                                }
                                if (oResult.IsSuccess)
                                {                                   
                                    // Column 2 holds "on", then AddedDateTime via
                                    // ToShortDateString, which follows the current culture unlike
                                    // the DisplayDate used elsewhere, then the encoded message
                                    // text in quotes. Its template and label allow internal line
                                    // breaks.
                                    sTxtTemplate = "on&nbsp;" + oBillTypeMessages.AddedDateTime.ToShortDateString() + "&nbsp;\"" + HttpUtility.HtmlEncode(oBillTypeMessages.Message.Text) + "\"";
                                    Welririx.UI.Web.Controls.TextTemplate txtTplBillMessage = new Welririx.UI.Web.Controls.TextTemplate();
                                    txtTplBillMessage.ID = "ttBillMessage" + oBillTypeMessages.BillTypeMessagesSetupKey.ToString();
                                    txtTplBillMessage.Template = "{0}";                                    
                                    txtTplBillMessage.Width = Unit.Pixel(250);
                                    txtTplBillMessage.AllowInternalLineBreak = true;
                                    txtTplBillMessage.AllowVerticalExpansion = true;
                                    Welririx.UI.Web.Controls.Label oBillMessage = new Welririx.UI.Web.Controls.Label();
                                    oBillMessage.ID = "lblPendBillMessage_" + oBillTypeMessages.BillTypeMessagesSetupKey.ToString();
                                    oBillMessage.Text = sTxtTemplate;
                                    oBillMessage.Width = Unit.Pixel(240);  
                                    oBillMessage.SetInnerHtml = true;
                                    oBillMessage.AllowInternalLineBreak = true;
                                    txtTplBillMessage.Labels.Add(oBillMessage);
                                    oBillGroupArea.PositionedControls.AddAtPosition(txtTplBillMessage, 2, iRowNum);                                                                        
                                }
                                // iRowNum and the counter both advance once per message, so the
                                // grid row index always equals the number of messages already
                                // placed.
                                iRowNum++;
                                iPendActCounter++;
                            }
                            p_objDynamicGUI.SetParent("gaPendActivity");
                            // The parent is set back to the tile before the filled group area is
                            // added, so the grid goes into the pending-activity tile.
                            p_objDynamicGUI.AddGroupArea(oBillGroupArea);     
                        }
                        // The interim bill link needs the account not to be flagged closed in
                        // state, plus update access. It also needs at least one pending account
                        // adjustment, deposit adjustment, one-off charge, unposted payment,
                        // deposit charge or refund. Service requests, work orders, disputes, bill
                        // messages, the route date and CDR rows alone do not qualify.
                        if (!(Boolean)GetStateValue(SVClosedAccount) && CurrentUser.HasAccess(accid_ManageAccount_Update) &&
                            ((oPendAdjCollection.Count > 0) || (oPendDepAdjCollection.Count > 0) || (oPendOneoffChgCollection.Count > 0) || (oUnpostedPaymentCollection.Count > 0) || (oPendingDepositChargeCollection.Count > 0) || (oPendingRefundCollection.Count > 0)))
                        {
	                      // The link further needs the utility billing license and interim bill
	                      // generate access. It is right-aligned, 150 wide, and carries
	                      // OnClickGenerateInterimBill.
	                      if(this.CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) && this.CurrentUser.HasAccess(accid_InterimBill_Generate))
	                        {
	                            p_objDynamicGUI.SetParent("gaPendActivity");
	                            oResult += p_objDynamicGUI.AddLabel("lblGenerateInterimBill", "Generate Interim Bill", false, "Generate Interim Bill for this Account", "OnClickGenerateInterimBill", true, 150, Converter.CastToInt(DynamicGUI.ControlAlignment.Right), 0);
	               	    }
	                    }
                    }
                }
            }
            else
            {
                // Reached when any of the ten components tested at the top is null. The error is
                // added to oResult, and no loading or drawing happens.
                oResult += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "One of the component is null in RenderPendActivity()");
            }

            // The combined Result is returned. Callers see success only if every step folded into
            // it succeeded.
            return oResult;
        }
        #endregion
    }
}
