<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbAccountDelinquency" runat="server" GroupBoxTitle="Delinquency" HasHeader="true">
<wx:Grid ID="gdAccountDelinquency" runat="server" MultiSelect="true" KeyColumn="gcAcctDelinqKey">
    <wx:GridColumn ID="gcAcctDelinqKey" HideAlways="true" />
    <wx:GridColumn ID="gcBillType" Caption="Bill Type" ZoomRule="OnClickDelinquency" ZoomColumn="gcAcctDelinqKey" />
    <wx:GridColumn ID="gcLevel" Caption="Level" />
    <wx:GridColumn ID="gcMileStone" Caption="Milestone" />
    <wx:GridColumn ID="gcBalance" Caption="Balance" />
    <wx:GridColumn ID="gcEntryAmount" Caption="Entry Amount" />
    <wx:GridColumn ID="gcEntryBalance" Caption="Entry Balance" />
    <wx:GridColumn ID="gcDelinqEntryDate" Caption="Entered" />
    <wx:GridColumn ID="gcMSEntryDate" Caption="Milestone Entered" />
    <wx:GridColumn ID="gcMSDueDate" Caption="Milestone Due" />
    <wx:GridColumn ID="gcExtDays" Caption="Extension Days" />
    <wx:GridColumn ID="gcHold" Caption="Hold" />
    <wx:GridColumn ID="gcNextMSDate" Caption="Next Milestone" />
    <wx:GridColumn ID="gcComments" Caption="Comments" />
</wx:Grid>
</wx:GroupBox>
<wx:GroupBox ID="gbCollection" runat="server" GroupBoxTitle="Collections" HasHeader="true">
<wx:Grid ID="gdAccountCollection" runat="server" MultiSelect="true" KeyColumn="gcAccountDeliquencyKey">
    <wx:GridColumn ID="gcAccountDeliquencyKey" HideAlways="true" />
    <wx:GridColumn ID="gcCollectionsKey" HideAlways="true" />
    <wx:GridColumn ID="gcCollectionCurrentLevel" Caption="Level" ZoomRule="OnClickDelinquency" ZoomColumn="gcAccountDeliquencyKey" />
    <wx:GridColumn ID="gcCollectionMilestone" Caption="Milestone" />
    <wx:GridColumn ID="gcCollectionBalance" Caption="Balance" />
    <wx:GridColumn ID="gcEntryCollectionAmount" Caption="Entry Amount" />
    <wx:GridColumn ID="gcEntryCollectionBalance" Caption="Entry Balance" />
    <wx:GridColumn ID="gcEntryCollection" Caption="Entered" />
    <wx:GridColumn ID="gcMilestoneEntered" Caption="Milestone Entered" />
    <wx:GridColumn ID="gcMilestoneDue" Caption="Milestone Due" />
    <wx:GridColumn ID="gcExtensionDays" Caption="Extension Days" />
    <wx:GridColumn ID="gcCollectionHold" Caption="Hold" />
    <wx:GridColumn ID="gcCollectionNextMilestone" Caption="Next Milestone" />
    <wx:GridColumn ID="gcCollectionComments" Caption="Comments" />
</wx:Grid>
<h4>Collection history</h4>
<wx:Grid ID="gdCollectionHistory" runat="server" KeyColumn="gcCollectionHistoryKey">
    <wx:GridColumn ID="gcAccountDelinquencyKey" HideAlways="true" />
    <wx:GridColumn ID="gcCollectionHistoryKey" HideAlways="true" />
    <wx:GridColumn ID="gcEntryHistoryCollection" Caption="Entered" />
    <wx:GridColumn ID="gcEntryCollectionHistoryAmount" Caption="Entry Amount" />
    <wx:GridColumn ID="gcEntryCollectionHistoryBalance" Caption="Entry Balance" />
    <wx:GridColumn ID="gcCollectionHistoryAmount" Caption="Amount" />
    <wx:GridColumn ID="gcCollectionHistoryLevel" Caption="Level" ZoomRule="OnClickDelinquencyHistory" ZoomColumn="gcCollectionHistoryKey" />
    <wx:GridColumn ID="gcCollectionHistoryMilestone" Caption="Milestone" />
    <wx:GridColumn ID="gcCollectionHistoryHold" Caption="Hold" />
    <wx:GridColumn ID="gcCollectionHistoryExtensionDays" Caption="Extension Days" />
    <wx:GridColumn ID="gcCollectionHistoryMilestoneDue" Caption="Milestone Due" />
    <wx:GridColumn ID="gcCollectionHistoryMilestoneEntered" Caption="Milestone Entered" />
    <wx:GridColumn ID="gcCollectionHistoryReason" Caption="Reason" />
    <wx:GridColumn ID="gcCollectionHistoryResolution" Caption="Resolution" />
    <wx:GridColumn ID="gcCollectionHistoryResolvedBy" Caption="Resolved By" />
    <wx:GridColumn ID="gcCollectionHistoryResolvedOn" Caption="Resolved On" />
</wx:Grid>
</wx:GroupBox>
<wx:GroupBox ID="gbLien" runat="server" GroupBoxTitle="Lien" HasHeader="true">
<wx:Grid ID="gdAccountLien" runat="server" MultiSelect="true" KeyColumn="gcLienAccountDeliquencyKey">
    <wx:GridColumn ID="gcLienAccountDeliquencyKey" HideAlways="true" />
    <wx:GridColumn ID="gcLienKey" HideAlways="true" />
    <wx:GridColumn ID="gcLienCurrentLevel" Caption="Level" ZoomRule="OnClickDelinquency" ZoomColumn="gcLienAccountDeliquencyKey" />
    <wx:GridColumn ID="gcLienMilestone" Caption="Milestone" />
    <wx:GridColumn ID="gcLienBalance" Caption="Balance" />
    <wx:GridColumn ID="gcEntryLienAmount" Caption="Entry Amount" />
    <wx:GridColumn ID="gcEntryLienBalance" Caption="Entry Balance" />
    <wx:GridColumn ID="gcEntryLien" Caption="Entered" />
    <wx:GridColumn ID="gcLienMilestoneEntered" Caption="Milestone Entered" />
    <wx:GridColumn ID="gcLienMilestoneDue" Caption="Milestone Due" />
    <wx:GridColumn ID="gcLienExtensionDays" Caption="Extension Days" />
    <wx:GridColumn ID="gcLienHold" Caption="Hold" />
    <wx:GridColumn ID="gcLienNextMilestone" Caption="Next Milestone" />
    <wx:GridColumn ID="gcLienComments" Caption="Comments" />
</wx:Grid>
<h4>Lien history</h4>
<wx:Grid ID="gdLienHistory" runat="server" KeyColumn="gcLienHistoryKey">
    <wx:GridColumn ID="gcLienHistoryDeliquencyKey" HideAlways="true" />
    <wx:GridColumn ID="gcLienHistoryKey" HideAlways="true" />
    <wx:GridColumn ID="gcHEntryLien" Caption="Entered" />
    <wx:GridColumn ID="gcLienEntryAmount" Caption="Entry Amount" />
    <wx:GridColumn ID="gcLienEntryBalance" Caption="Entry Balance" />
    <wx:GridColumn ID="gcLienHAmount" Caption="Amount" />
    <wx:GridColumn ID="gcLienHLevel" Caption="Level" ZoomRule="OnClickDelinquencyHistory" ZoomColumn="gcLienHistoryKey" />
    <wx:GridColumn ID="gcLienHMilestone" Caption="Milestone" />
    <wx:GridColumn ID="gcLienHHold" Caption="Hold" />
    <wx:GridColumn ID="gcLienHExtensionDays" Caption="Extension Days" />
    <wx:GridColumn ID="gcLienHMilestoneDue" Caption="Milestone Due" />
    <wx:GridColumn ID="gcLienHMilestoneEntered" Caption="Milestone Entered" />
    <wx:GridColumn ID="gcLienHReason" Caption="Reason" />
    <wx:GridColumn ID="gcLienHResolution" Caption="Resolution" />
    <wx:GridColumn ID="gcLienHResolvedBy" Caption="Resolved By" />
    <wx:GridColumn ID="gcLienHResolvedOn" Caption="Resolved On" />
    <wx:GridColumn ID="gcLienHComments" Caption="Comments" />
</wx:Grid>
</wx:GroupBox>
<h3>Bankruptcy</h3>
<wx:Grid ID="gdBankruptcy" runat="server" KeyColumn="gcBankruptcyKey">
    <wx:GridColumn ID="gcBankruptcyKey" HideAlways="true" />
    <wx:GridColumn ID="gcNumber" Caption="Number" ZoomRule="OnClickBankruptcyNumber" ZoomColumn="gcBankruptcyKey" />
    <wx:GridColumn ID="gcType" Caption="Type" />
    <wx:GridColumn ID="gcFiled" Caption="Filed" />
    <wx:GridColumn ID="gcBankruptcyStatus" Caption="Status" />
    <wx:GridColumn ID="gcBankruptcyComments" Caption="Comments" />
    <wx:GridColumn ID="gcBankruptcyResolution" Caption="Resolution" />
    <wx:GridColumn ID="gcBankruptcyResolutionDate" Caption="Resolved" />
    <wx:GridColumn ID="gcDischarge" Caption="Discharge" />
</wx:Grid>
<wx:GroupArea ID="gaSuretyBond" runat="server" Title="Surety Bonds">
    <%-- Bound from the SuretyBondCollection component (no DataTable); add, and edit and delete by the row key. --%>
    <wx:Grid ID="gdSuretyBonds" runat="server" Bind="SuretyBondCollection" KeyColumn="gcSuretyBondKey" DeleteRuleId="OnDeleteSuretyBond" AddRuleId="OnSuretyBondAddItem">
        <wx:GridColumn ID="gcSuretyBondKey" Bind="SuretyBond.SuretyBondKey" HideAlways="true" />
        <wx:GridColumn ID="gcPolicyNumber" Bind="SuretyBond.PolicyNumber" Caption="Policy Number" ZoomRule="OnEditSuretyBond" ZoomColumn="gcSuretyBondKey" />
        <wx:GridColumn ID="gcPolicyAmount" Bind="SuretyBond.PolicyAmount" Caption="Policy Amount" />
        <wx:GridColumn ID="gcEffectiveDate" Bind="SuretyBond.EffectiveDate" Caption="Effective Date" />
        <wx:GridColumn ID="gcExpiryDate" Bind="SuretyBond.ExpiryDate" Caption="Expiry Date" />
    </wx:Grid>
</wx:GroupArea>
