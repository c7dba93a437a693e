// Type: Welririx.Billing.AccountInformationViewerApplet
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.CRM;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Property;
using Welririx.Resources;
using Welririx.Resources.Finance.Account;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.WorkManagement;

namespace Welririx.Billing
{
  public partial class AccountInformationViewerApplet : InfoViewerApplet
  {
    /// <summary>
    /// Builds the "Resolved Activity" panel of the account viewer for one account and returns an
    /// accumulated Result. It bumps a shared section counter to choose the panel's title colour,
    /// reads the user's saved record-filter preferences or loads defaults, and loads eight history
    /// collections from component IDs held by the applet. If the loads succeed and anything came
    /// back, the group area is added first, and then each refund, service request, work order,
    /// adjustment, deposit adjustment, dispute, payment arrangement and delinquency becomes one
    /// bulleted text template. Each template holds labels whose IDs are built from that record's
    /// key. Every DynamicGUI add is made under the parent most recently set with SetParent, so the
    /// calls alternate between the area and the row template.
    /// </summary>
    private Result ResolvedActivity(DynamicGUI p_objDynamicGUI, IAccount oAccount)
    {
      // Starts as success and is combined with each step's Result through the + operator; later
      // steps are skipped once IsSuccess turns false.
      Result result = Result.Success;
      // One builder is shared by every label in this method, so each use starts with Clear to drop
      // the previous label's text.
      StringBuilder stringBuilder = new StringBuilder();
      
	  // SectionPosition is state shared with the other viewer sections and must already hold an
	  // int, because it is unboxed directly. Incrementing and saving it gives each section the
	  // next position in turn: a stored 2 becomes 3, and the next section sees 3.
	  int pintSectionPosition = (int) GetStateValue("SectionPosition");
      ++pintSectionPosition;
      SaveStateValue("SectionPosition", (object) pintSectionPosition);
      ColorGroupArea pobjResolvedActivities = (ColorGroupArea) new ipsTilePanelItem();
      pobjResolvedActivities.ID = "gaResolvedActivities";
      pobjResolvedActivities.Title = "Resolved Activity";
      pobjResolvedActivities.FollowsRightEdge = true;
      pobjResolvedActivities.IconUrl = "resolved";
      // The section position is cast straight to the title bar colour enum, so the third section
      // gets the colour whose enum value is 3.
      pobjResolvedActivities.TitleColor = (ColorGroupArea.TitleBarColor) pintSectionPosition;
      // Names the header button that this area offers for viewing resolved service requests.
      pobjResolvedActivities.HeaderButtonStrings = "btViewResolSrvRequests";
      // A fixed en-US format is used so the "C" currency format below gives the same output
      // whatever the server culture; for example, 12.5 is shown as "$12.50".
      NumberFormatInfo format = new CultureInfo("en-US", false).NumberFormat;

      // Each collection is looked up in the applet's component list by an ID field held on the
      // applet. A direct cast is used here, so the component registered under that ID must
      // implement the named interface.
      IServiceRequestCollection pobjResolvedSrvRequestCollection = (IServiceRequestCollection) CompList.GetByID(m_CompID_ResolvedSrvRequestCollection);
      IWorkOrderCollection pobjCompletedWoCollection = (IWorkOrderCollection) CompList.GetByID(m_CompID_CompletedWorkOrderCollection);
      IDelinquencyHistoryCollection pobjDelinquencyHistoryCollection = (IDelinquencyHistoryCollection) CompList.GetByID(m_CompID_ResolvedDelinquencysHistoryCollection);
      IAdjustmentCollection pobjCompletedAdjustmentCollection = (IAdjustmentCollection) CompList.GetByID(m_CompID_CompletedAdjustmentCollection);
      IDisputeCollection pobjResolvedDisputeCollection = (IDisputeCollection) CompList.GetByID(m_CompID_ResolvedDisputesCollection);
      IPaymentArrangementCollection pobjClosedArrangementCollection = (IPaymentArrangementCollection) CompList.GetByID(m_CompID_ClosedArrangementCollection);
      // This lookup uses "as", so a component of another type yields null here instead of an
      // exception.
      IRefundCollection pobjRefundCollection = CompList.GetByID(m_CompId_PendingRefundCollection) as IRefundCollection;
      IDepositAdjustmentCollection pobjDepositAdjustmentCollection = (IDepositAdjustmentCollection)CompList.GetByID(m_CompID_CompletedDepAdjustmentCollection); 

      // Loading goes ahead when the deposit adjustment collection exists, or when the service
      // request, work order, delinquency, adjustment and refund collections all exist. In any
      // other case a terminating ComponentIsNullFromCompList result is added, and the panel is not
      // built.
      if (pobjDepositAdjustmentCollection != null || (pobjResolvedSrvRequestCollection != null && pobjCompletedWoCollection != null && pobjDelinquencyHistoryCollection != null && pobjCompletedAdjustmentCollection != null && pobjRefundCollection != null))
      {

        // Holds the filter settings passed to every collection load below: Option1/Value1 and a
        // record cap.
        IMapDefaultPreferences mapPreferences = ServerApplication.NewComponent("Welririx.Billing.MapDefaultPreferences", this.CurrentUser) as IMapDefaultPreferences;

        // The saved preference is one comma-separated string under Billing / MAP /
        // LoadPreferences, or null when the user has never saved one.
        String sPreferences = (String)CurrentUser.Preferences.Get("Billing", "MAP", "LoadPreferences");

        String[] sPreferenceValues = null;

        if (sPreferences != null)
        {

          // With a saved string such as "Y,Y,30,N,0", field 0 says whether saved values apply,
          // fields 1 and 2 give Option1 and Value1, and fields 3 and 4 give Option2 and Value2.
          // That example gives Option1 true, Value1 30, Option2 false and Value2 0. When field 0
          // is "Y", the string must hold at least five fields.
          sPreferenceValues = sPreferences.Split(',');
          if (sPreferenceValues[0] == "Y")
          {
            mapPreferences.Option1 = (sPreferenceValues[1].ToString() == "Y") ? true : false;
            // A value is parsed only when its option is "Y"; otherwise it is forced to 0, so a
            // disabled option never carries a stale number.
            mapPreferences.Value1 = (sPreferenceValues[1].ToString() == "Y") ? Converter.ConvertToInt32(sPreferenceValues[2]) : 0;

            mapPreferences.Option2 = (sPreferenceValues[3].ToString() == "Y") ? true : false;
            mapPreferences.Value2 = (sPreferenceValues[3].ToString() == "Y") ? Converter.ConvertToInt32(sPreferenceValues[4]) : 0;
          }
          else
          {
            // A saved string whose first field is not "Y" is ignored, and the component's own
            // defaults are used.
            mapPreferences.LoadDefaultPreferences();
          }

        }
        else
        {
          mapPreferences.LoadDefaultPreferences();

        }

        // The record cap defaults to the component's MaxCollectionRecords and is replaced by
        // Value2 only when Option2 is on. With "Y,N,0,Y,50" the cap becomes 50.
        Int32 iMaxApplicationRecs = mapPreferences.MaxCollectionRecords;

        if (mapPreferences.Option2)
        {
          iMaxApplicationRecs = mapPreferences.Value2;
        }
        // Every collection is loaded unconditionally with the same Option1, Value1 and cap, and
        // each load's Result is folded into result. A failure in one load still lets the others
        // run, but it stops all rendering below.
        result = result + pobjRefundCollection.GetResolvedRefunds(oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        result = result + pobjResolvedSrvRequestCollection.GetCompletedServiceRequests(oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        // Work orders are the only records looked up by the account's address key as well as the
        // account key.
        result = result + pobjCompletedWoCollection.GetCompletedWOs(oAccount.Address.AddressKey, oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        result = result + pobjCompletedAdjustmentCollection.GetCompletedAdjustment(oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        result = result + pobjDelinquencyHistoryCollection.GetResolvedDelinquencyHistory(oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        result = result + pobjResolvedDisputeCollection.GetResolvedDispute(oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        result = result + pobjClosedArrangementCollection.GetClosedArrangements(oAccount.AccountKey, mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        result = result + pobjDepositAdjustmentCollection.GetCompletedDepositAdjustments(oAccount.AccountKey,mapPreferences.Option1, mapPreferences.Value1, iMaxApplicationRecs);
        if (result.IsSuccess)
        {
          // The group area is added only when at least one collection returned rows, so an account
          // with no resolved activity shows no empty panel. It must be added before any row,
          // because every row template is attached under "gaResolvedActivities".
          if (pobjDepositAdjustmentCollection.Count > 0 || pobjResolvedSrvRequestCollection.Count > 0 || (pobjCompletedWoCollection.Count > 0 || pobjDelinquencyHistoryCollection.Count > 0) || (pobjCompletedAdjustmentCollection.Count > 0 || pobjResolvedDisputeCollection.Count > 0 || pobjClosedArrangementCollection.Count > 0) || pobjRefundCollection.Count > 0)
            result = result + p_objDynamicGUI.AddColorGroupArea((Welririx.UI.Web.Controls.ColorGroupArea)pobjResolvedActivities);

          // Each refund becomes a two-slot template: a clickable amount-and-title label, then a
          // status label.
          if (pobjRefundCollection.Count > 0)
          {
            
              // Holds the current refund's template ID, which is reused as the parent for its
              // labels.
              string str = NullDefault.StringDefault;
            foreach (IRefund pobjRefund in (IEnumerable)pobjRefundCollection)
            {
              // The refund key makes both the template ID and the label IDs unique per refund
              // within the page.
              str = "ttCompletedRefund_" + pobjRefund.RefundKey.ToString();
              p_objDynamicGUI.SetParent("gaResolvedActivities");
              // The format "{0}{1}" has one slot for each label added under this template below.
              // The bullet image marks the row as a list item.
              result = result + p_objDynamicGUI.AddTextTemplate(str, "{0}{1}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
              if (result.IsSuccess)
              {
                stringBuilder.Clear();
                // The refund amount is formatted with the en-US currency format, for example 40
                // becomes "$40.00", and is followed by the localized refund title caption.
                stringBuilder.Append(pobjRefund.RefundAmount.ToString("C", (IFormatProvider)format));
                stringBuilder.Append("&nbsp;");
                stringBuilder.Append(ServerApplication.Strings.LoadLocalString("REFUNDTITLEDynamicCaption", (object)this));
                stringBuilder.Append("&nbsp;");
                // Switching the parent to the row template makes the label fill one of its slots.
                // Switching back to the area afterwards lets the next template land in the area
                // and not inside this row.
                p_objDynamicGUI.SetParent(str);
                // This label passes "OnClickRefundAmount" where the status label passes an empty
                // string, which ties the amount text to that handler name.
                result = result + p_objDynamicGUI.AddLabel("lblCompletedRefund_" + pobjRefund.RefundKey.ToString(), stringBuilder.ToString(), "OnClickRefundAmount", true);
                
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                stringBuilder.Clear();
                stringBuilder.Append("&nbsp");
                // The status caption is localized and filled with three values: the refund status,
                // its short status date and the full name of the contact who set the status.
                stringBuilder.Append(ServerApplication.Strings.LoadLocalString("REFUNDSTATUSDynamicCaption", (object) this, new string[3]
                {
                  Converter.CastToString((object) pobjRefund.Status),
                  Converter.CastToString((object) pobjRefund.StatusDateTime.ToShortDateString()),
                  Converter.CastToString((object) pobjRefund.StatusBy.Contact.Identity.FullName)
                }));
                p_objDynamicGUI.SetParent(str);
                // The "Txt" suffix keeps the status label's ID distinct from the amount label of
                // the same refund.
                result = result + p_objDynamicGUI.AddLabel("lblCompletedRefund_" + pobjRefund.RefundKey.ToString() + "Txt", stringBuilder.ToString(), string.Empty, true);
                
              }
            }
          }
          // Each service request gets three labels: an "SR#" prefix, the request type text tied to
          // OnViewServiceRequest, and the resolved text.
          if (pobjResolvedSrvRequestCollection.Count > 0)
          {
            foreach (IServiceRequest pobjServiceRequest in (IEnumerable)pobjResolvedSrvRequestCollection)
            {
              string str1 = string.Empty;
              string str2 = string.Empty;
              string resolvedText = string.Empty;
              p_objDynamicGUI.SetParent("gaResolvedActivities");
              // Template and label IDs come from the service request number, so two requests with
              // the same number would produce clashing IDs.
              result = result + p_objDynamicGUI.AddTextTemplate("ttResolvedSrvRequest_" + pobjServiceRequest.ServiceRequestNumber.ToString(), "{0}{1}{2}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
              if (result.IsSuccess)
              {
                // For request 1042 the prefix reads "SR#1042&nbsp;".
                str1 = "SR#" + pobjServiceRequest.ServiceRequestNumber.ToString() + "&nbsp;";
                p_objDynamicGUI.SetParent("ttResolvedSrvRequest_" + pobjServiceRequest.ServiceRequestNumber.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblServiceRequest_Pre" + pobjServiceRequest.ServiceRequestNumber.ToString(), str1, string.Empty, true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                // The request type's description is preferred; when it is empty, the type code is
                // shown.
                if (pobjServiceRequest.RequestType.RequestDescription.Length > 0)
                  str2 = pobjServiceRequest.RequestType.RequestDescription;
                else
                  str2 = pobjServiceRequest.RequestType.RequestType;
                p_objDynamicGUI.SetParent("ttResolvedSrvRequest_" + pobjServiceRequest.ServiceRequestNumber.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblServiceRequest_" + pobjServiceRequest.ServiceRequestNumber.ToString(), str2, "OnViewServiceRequest", true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                // NullDefault.DateTimeDefault marks an unset date. In that case the text is just
                // "resolved", and otherwise the formatted resolved date is appended.
                if (pobjServiceRequest.ResolvedDateTime.CompareTo(NullDefault.DateTimeDefault) == 0)
                  resolvedText = "&nbsp;resolved";
                else
                  resolvedText = "&nbsp;resolved " + AccountInformationViewerApplet.DisplayDate(pobjServiceRequest.ResolvedDateTime);
                p_objDynamicGUI.SetParent("ttResolvedSrvRequest_" + pobjServiceRequest.ServiceRequestNumber.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblServiceRequest_" + pobjServiceRequest.ServiceRequestNumber.ToString() + "Txt", resolvedText, string.Empty, true);
              }
            }
          }
          // Work orders follow the same three-label pattern as service requests: the "WO#" number,
          // the activity code tied to OnClickCompletedWO, and the completed text.
          if (pobjCompletedWoCollection.Count > 0)
          {
            foreach (IWorkOrder pobjWorkOrder in (IEnumerable)pobjCompletedWoCollection)
            {
              string str2 = string.Empty;
              string completedText = string.Empty;
              p_objDynamicGUI.SetParent("gaResolvedActivities");
              result = result + p_objDynamicGUI.AddTextTemplate("ttCompletedWorkOrder_" + pobjWorkOrder.WorkOrderNumber.ToString(), "{0}{1}{2}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
              if (result.IsSuccess)
              {
                str2 = "WO#" + pobjWorkOrder.WorkOrderNumber.ToString() + "&nbsp;";
                p_objDynamicGUI.SetParent("ttCompletedWorkOrder_" + pobjWorkOrder.WorkOrderNumber.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedWorkOrder_Pre" + pobjWorkOrder.WorkOrderNumber.ToString(), str2, string.Empty, true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                // The clickable middle label shows the work order's activity code, not a
                // description.
                str2 = pobjWorkOrder.Activity.ActivityCode;
                p_objDynamicGUI.SetParent("ttCompletedWorkOrder_" + pobjWorkOrder.WorkOrderNumber.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedWorkOrder_" + pobjWorkOrder.WorkOrderNumber.ToString(), str2, "OnClickCompletedWO", true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                // A completed date equal to the unset sentinel leaves only "completed"; any other
                // date is appended through DisplayDate.
                if (pobjWorkOrder.CompletedDateTime.CompareTo((object) NullDefault.DateTimeDefault) == 0)
                  completedText = "&nbsp;completed";
                else
                  completedText = "&nbsp;completed " + AccountInformationViewerApplet.DisplayDate(pobjWorkOrder.CompletedDateTime);
                p_objDynamicGUI.SetParent("ttCompletedWorkOrder_" + pobjWorkOrder.WorkOrderNumber.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedWorkOrder_" + pobjWorkOrder.WorkOrderNumber.ToString() + "Txt", completedText, string.Empty, true);
              }
            }
          }
          // Only adjustments that are not child adjustments are shown, so children appear only
          // through their parent row, which uses the package caption.
          if (pobjCompletedAdjustmentCollection.Count > 0)
          {
            // Holds the current adjustment's template ID, which is reused as the parent for its
            // two labels.
            string str2 = NullDefault.StringDefault;
            foreach (IAdjustment pobjAdjustment in (IEnumerable)pobjCompletedAdjustmentCollection)
            {
              if(!pobjAdjustment.IsChildAdjustment)
             {
                str2 = "ttCompletedAdjustment_" + pobjAdjustment.AdjustmentKey.ToString();
                p_objDynamicGUI.SetParent("gaResolvedActivities");
                result = result + p_objDynamicGUI.AddTextTemplate(str2, "{0}{1}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
                if (result.IsSuccess)
                {
                  stringBuilder.Clear();
                  // For a parent adjustment of 25 with type code ABC, the label reads "$25.00",
                  // the localized package title and then "ABC", joined by non-breaking spaces. A
                  // standalone adjustment uses the plain adjustment title.
                  stringBuilder.Append(pobjAdjustment.Amount.ToString("C", (IFormatProvider) format));
                  if (pobjAdjustment.IsParentAdjustment)
                  {
                    stringBuilder.Append("&nbsp;");
                    
                    stringBuilder.Append(ServerApplication.Strings.LoadLocalString("ADJUSTMENTPACKAGETITLEDynamicCaption", (object) this));
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(pobjAdjustment.AdjustmentTypeSetup.Code);
                  }
                  else
                  {
                    stringBuilder.Append("&nbsp;");
                    
                    stringBuilder.Append(ServerApplication.Strings.LoadLocalString("ADJUSTMENTTITLEDynamicCaption", (object) this));
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(pobjAdjustment.AdjustmentTypeSetup.Code);
                  }
                  p_objDynamicGUI.SetParent(str2);
                  // The amount label is tied to OnClickAdjustmentInfoViewer and its ID carries the
                  // adjustment key.
                  result = result + p_objDynamicGUI.AddLabel("lblCompletedAdjustment_" + pobjAdjustment.AdjustmentKey.ToString(), stringBuilder.ToString(), "OnClickAdjustmentInfoViewer", true);
                  p_objDynamicGUI.SetParent("gaResolvedActivities");
                }
                if (result.IsSuccess)
                {
                  stringBuilder.Clear();
                  // The status text always comes from GetApprovalStatusText; the status date is
                  // appended only when it is not the unset sentinel.
                  if (pobjAdjustment.StatusDateTime.CompareTo(NullDefault.DateTimeDefault) == 0)
                  {
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(GetApprovalStatusText(pobjAdjustment.Status));
                  }
                  else
                  {
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(GetApprovalStatusText(pobjAdjustment.Status));
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(AccountInformationViewerApplet.DisplayDate(pobjAdjustment.StatusDateTime));
                  }
                  p_objDynamicGUI.SetParent(str2);
                  result = result + p_objDynamicGUI.AddLabel("lblCompletedAdjustment_" + pobjAdjustment.AdjustmentKey.ToString() + "Txt", stringBuilder.ToString(), string.Empty, true);
                  
                }
              }
            }
          }
          // Deposit adjustments are rendered like adjustments, but the title is the literal
          // "Deposit Adjustment" and there is no parent or child filtering.
          if (pobjDepositAdjustmentCollection.Count > 0)
          {
            var str3 = NullDefault.StringDefault;
            foreach (Welririx.Resources.Finance.Account.IDepositAdjustment pobjDepositAdjustment in (IEnumerable)pobjDepositAdjustmentCollection)
            {
                str3 = "ttCompletedDepAdjustment_" + pobjDepositAdjustment.DepositAdjustmentKey.ToString();
                p_objDynamicGUI.SetParent("gaResolvedActivities");
                result = result + p_objDynamicGUI.AddTextTemplate(str3, "{0}{1}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
                if (result.IsSuccess)
                {
                  stringBuilder.Clear();
                  // For 100 with type code DEP, the label reads "$100.00&nbsp;Deposit
                  // Adjustment&nbsp;DEP".
                  stringBuilder.Append(pobjDepositAdjustment.Amount.ToString("C", (IFormatProvider)format));
                  stringBuilder.Append("&nbsp;Deposit Adjustment&nbsp;");
                  stringBuilder.Append(pobjDepositAdjustment.AdjustmentTypeSetup.Code);
                  p_objDynamicGUI.SetParent(str3);
                  result = result + p_objDynamicGUI.AddLabel("lblCompletedDepAdjustment_" + pobjDepositAdjustment.DepositAdjustmentKey.ToString(), stringBuilder.ToString(), "OnClickDepositAdjustmentInfoViewer", true);
                  p_objDynamicGUI.SetParent("gaResolvedActivities");
                }
                if (result.IsSuccess)
                {
                  stringBuilder.Clear();
                  // The status date is appended only when set, matching the adjustment rows.
                  if (pobjDepositAdjustment.StatusDateTime.CompareTo(NullDefault.DateTimeDefault) == 0)
                  {
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(GetApprovalStatusText(pobjDepositAdjustment.Status));
                  }
                  else
                  {
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(GetApprovalStatusText(pobjDepositAdjustment.Status));
                    stringBuilder.Append("&nbsp;");
                    stringBuilder.Append(AccountInformationViewerApplet.DisplayDate(pobjDepositAdjustment.StatusDateTime));
                  }
                  p_objDynamicGUI.SetParent(str3);
                  result = result + p_objDynamicGUI.AddLabel("lblCompletedDepAdjustment_" + pobjDepositAdjustment.DepositAdjustmentKey.ToString() + "Txt", stringBuilder.ToString(), string.Empty, true);

                }
            }
          }
          // Each dispute row shows a type label, its dispute code tied to OnClickDispute, and the
          // resolution text.
          if (pobjResolvedDisputeCollection.Count > 0)
          {
            foreach (IDispute pobjDispute in (IEnumerable)pobjResolvedDisputeCollection)
            {
              string str2 = string.Empty;
              string str3 = string.Empty;
              string str4 = string.Empty;
              p_objDynamicGUI.SetParent("gaResolvedActivities");
              // The type is taken from the first of bill, line item and payment whose key is
              // greater than 1, checked in that order. When none qualifies, the type label is
              // empty but is still added to keep the three slots.
              if (pobjDispute.Bill.BillKey > 1)
                str2 = "Bill dispute&nbsp;";
              else if (pobjDispute.LineItem.LineItemKey > 1L)
                str2 = "Line Item dispute&nbsp;";
              else if (pobjDispute.Payment.PaymentKey > 1)
                str2 = "Payment dispute&nbsp;";
              // The template is added while the parent is still the area, set just above the type
              // check.
              result = result + p_objDynamicGUI.AddTextTemplate("ttCompletedDispute_" + pobjDispute.DisputeKey.ToString(), "{0}{1}{2}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
              if (result.IsSuccess)
              {
                p_objDynamicGUI.SetParent("ttCompletedDispute_" + pobjDispute.DisputeKey.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedDispute_Type_" + pobjDispute.DisputeKey.ToString(), str2, string.Empty, true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                str3 = pobjDispute.DisputeCode.ToString();
                p_objDynamicGUI.SetParent("ttCompletedDispute_" + pobjDispute.DisputeKey.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedDispute_" + pobjDispute.DisputeKey.ToString(), str3, "OnClickDispute", true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                // The resolution code is always shown after "resolved"; the resolution date
                // follows it only when it is not the unset sentinel.
                if (pobjDispute.ResolutionDateTime.CompareTo(NullDefault.DateTimeDefault) == 0)
                  str4 = "&nbsp;resolved&nbsp;" + pobjDispute.Resolution.Code;
                else
                  str4 = "&nbsp;resolved&nbsp;" + pobjDispute.Resolution.Code + "&nbsp;" + AccountInformationViewerApplet.DisplayDate(pobjDispute.ResolutionDateTime);
                p_objDynamicGUI.SetParent("ttCompletedDispute_" + pobjDispute.DisputeKey.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedDispute_" + pobjDispute.DisputeKey.ToString() + "Txt", str4, string.Empty, true);
              }
            }
          }
          // Each closed arrangement gets a status label tied to OnClickViewPaymentArrangement and
          // a closed-date label.
          if (pobjClosedArrangementCollection.Count > 0)
          {
            foreach (IPaymentArrangement pobjPaymentArrangement in (IEnumerable)pobjClosedArrangementCollection)
            {
              string str2 = string.Empty;
              string str3 = string.Empty;
              p_objDynamicGUI.SetParent("gaResolvedActivities");
              result = result + p_objDynamicGUI.AddTextTemplate("ttCompletedArrangementStatusHistory_" + pobjPaymentArrangement.PaymentArrangementKey.ToString(), "{0}{1}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
              if (result.IsSuccess)
              {
                // Satisfied, Broken and UnArranged have their own wording; any other status shows
                // just "Arrangement".
                if (pobjPaymentArrangement.ArrangementStatus == ArrangementStatus.Satisfied)
                  str2 = "Arrangement satisfied";
                else if (pobjPaymentArrangement.ArrangementStatus == ArrangementStatus.Broken)
                  str2 = "Arrangement broken";
                else if (pobjPaymentArrangement.ArrangementStatus == ArrangementStatus.UnArranged)
                  str2 = "Arrangement unarranged";
                else
                  str2 = "Arrangement";
                p_objDynamicGUI.SetParent("ttCompletedArrangementStatusHistory_" + pobjPaymentArrangement.PaymentArrangementKey.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblCompletedArrangementStatusHistory1_" + pobjPaymentArrangement.PaymentArrangementKey.ToString(), str2, "OnClickViewPaymentArrangement", true);
                p_objDynamicGUI.SetParent("gaResolvedActivities");
              }
              if (result.IsSuccess)
              {
                // The order must be set before Load so that the histories come back newest first
                // by AddedDateTime.
                pobjPaymentArrangement.ArrangementStatusHistories.SetOrderBy("AddedDateTime", OrderByDirection.Descending);
                pobjPaymentArrangement.ArrangementStatusHistories.Load();
                // Only the first, newest history entry is examined because the loop breaks after
                // one pass. If that entry is not closed, or there are no entries, the closed text
                // stays empty.
                foreach (IArrangementStatusHistory arrangementStatusHistory in (IEnumerable)pobjPaymentArrangement.ArrangementStatusHistories)
                {
                  if (arrangementStatusHistory.isClosed)
                    str3 = "&nbsp;closed&nbsp;" + AccountInformationViewerApplet.DisplayDate(arrangementStatusHistory.ChangedDateTime);
                  break;
                }
                p_objDynamicGUI.SetParent("ttCompletedArrangementStatusHistory_" + pobjPaymentArrangement.PaymentArrangementKey.ToString());
                // The second label is added even when its text is empty, so every arrangement row
                // has both slots filled.
                result = result + p_objDynamicGUI.AddLabel("lblCompletedArrangementStatusHistory2_" + pobjPaymentArrangement.PaymentArrangementKey.ToString() + "Txt", str3, string.Empty, true);
              }
            }
          }
          // Each resolved delinquency is one single-slot template holding a text-only label.
          if (pobjDelinquencyHistoryCollection.Count > 0)
          {
            foreach (IDelinquencyHistory pobjDelinquencyHistory in (IEnumerable)pobjDelinquencyHistoryCollection)
            {
              string resolvedText = string.Empty;
              p_objDynamicGUI.SetParent("gaResolvedActivities");
              result = result + p_objDynamicGUI.AddTextTemplate("ttResolvedDelinquency_" + pobjDelinquencyHistory.DelinquencyHistoryKey.ToString(), "{0}", AccountInformationViewerApplet.m_TxtTemplate_FullWidth, true, "BulletImage.gif");
              if (result.IsSuccess)
              {
                // The default wording is "Delinquency resolved". A lien, meaning an address or
                // parcel lien key above 1, takes precedence over collections, which are used only
                // when no lien qualifies.
                resolvedText = "Delinquency&nbsp;resolved&nbsp;";
                if (pobjDelinquencyHistory.AddressLien.LienKey > 1 || pobjDelinquencyHistory.ParcelLien.LienKey > 1)
                  resolvedText = "Lien&nbsp;resolved&nbsp;";
                else if (pobjDelinquencyHistory.Collections.CollectionsKey > 1)
                  resolvedText = "Collections&nbsp;resolved&nbsp;";
                // The resolved date is appended only when set, so an undated entry ends with the
                // trailing "&nbsp;".
                if (pobjDelinquencyHistory.ResolvedDate.CompareTo(NullDefault.DateTimeDefault) != 0)
                  resolvedText = resolvedText + AccountInformationViewerApplet.DisplayDate(pobjDelinquencyHistory.ResolvedDate);
                p_objDynamicGUI.SetParent("ttResolvedDelinquency_" + pobjDelinquencyHistory.DelinquencyHistoryKey.ToString());
                result = result + p_objDynamicGUI.AddLabel("lblResolvedDelinquency_" + pobjDelinquencyHistory.DelinquencyHistoryKey.ToString() + "Txt", resolvedText, string.Empty, true);
              }
            }
          }
        }
      }
      else
        result = result + new Result((object) this, AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Terminating, "Resolved Activities Collection component is null in ResolvedActivity()");
      // Returns the combined Result. It holds any load or render failures, or the terminating
      // null-component result when the required collections were missing.
      return result;
    }
  }
}
