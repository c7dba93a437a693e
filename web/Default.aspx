<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Collections.Specialized" %>
<%@ Import Namespace="Welririx.UI.Web.Controls" %>
<script runat="server">
    // The start page: a request without an applet starts Lookup Account, and the page then
    // hosts whichever applet's user control the request names.
    protected override void OnPreInit(EventArgs e)
    {
        StartMoniker = "Welririx.Billing.LookupAccountApplet";
        base.OnPreInit(e);
    }

    // Below Lookup Account the page plays the product screens that host plug-ins. The dashboard
    // builds its to-do lists anew on every request, before the selections come back.
    const string m_Bonds = "Welririx.Billing.ExpiringSuretyBondApplet";
    const string m_ManagedAccounts = "Welririx.Billing.MyWelririxManagedAccountsApplet";

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        phHost.Visible = Applet != null && Applet.Moniker == StartMoniker;
        if (!phHost.Visible)
            return;
        IToDoList bonds = ShowToDoList(m_Bonds, grdBonds);
        MenuCommandCollection menu = new MenuCommandCollection();
        if (bonds != null)
            Show(bonds.PopulateToDoListActionCommands(menu));
        ddBondCommands.Items.Clear();
        foreach (MenuCommand command in menu)
            ddBondCommands.Items.Add(new DropDownItem(command.RuleId, command.Text, ""));
        ShowToDoList(m_ManagedAccounts, grdManagedAccounts);
    }

    IToDoList ShowToDoList(string moniker, Grid grid)
    {
        if (HostedApplet(moniker) == null)
            Show(Applet.CallChildApplet(moniker, null));
        IToDoList list = HostedApplet(moniker) as IToDoList;
        grid.Columns.Clear();
        if (list != null)
            Show(list.InitializeToDoListGrid(grid, Applet.CurrentUser, new StringDictionary()));
        return list;
    }

    // A to-do list's command acts on the rows selected in its grid.
    void OnBondCommand(object sender, EventArgs e)
    {
        RaiseRule(HostedApplet(m_Bonds), grdBonds.ID, ddBondCommands.SelectedValue, new object[] { grdBonds.ID });
    }

    // The maintenance screen: fills its utility accounts tab for the typed address or contact key.
    void OnUtilAcctTab(object sender, EventArgs e)
    {
        const string moniker = "Welririx.BillingAccount.UtilAcctDMApplet";
        if (HostedApplet(moniker) == null)
            Show(Applet.CallChildApplet(moniker, null));
        int key;
        int.TryParse(ebUtilAcctKey.Text, out key);
        var tab = (Welririx.UI.Web.Controls.Button)sender;
        RaiseRule(HostedApplet(moniker), "tpUtilAcct", tab.CommandArgument, new object[] { tab.CommandName, key });
    }

    // The dashboard: the preference editor of My Managed Accounts, whose choices it saves for the user.
    const string m_EditManagedAccounts = "Welririx.Billing.EditMyWelririxManagedAccountsApplet";

    void OnEditPreferences(object sender, EventArgs e)
    {
        if (HostedApplet(m_EditManagedAccounts) == null)
            Show(Applet.CallChildApplet(m_EditManagedAccounts, null,
                new MyWelririxItemUserConfig { Title = "My Managed Accounts", RefreshRate = 5 }, new Dictionary<string, object>()));
    }

    void OnSavePreferences(object sender, EventArgs e)
    {
        var editor = HostedApplet(m_EditManagedAccounts) as IMyWelririxPreferenceApplet;
        var prefs = new Dictionary<string, object>();
        if (editor != null)
            Show(editor.StorePreferences(prefs));
        foreach (var pref in prefs)
            Applet.CurrentUser.Preferences.Set(pref.Value, pref.Key);
        IToDoList list = HostedApplet(m_ManagedAccounts) as IToDoList;
        if (list != null)
            Show(list.UpdateToDoListGrid(grdManagedAccounts.ID, grdManagedAccounts.State, Applet.CurrentUser, new StringDictionary()));
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Welririx Billing</title></head>
<body>
<form id="form1" runat="server">
    <wx:UserControlContainer ID="uccView" runat="server" />
    <asp:PlaceHolder ID="phHost" runat="server">
        <wx:GroupArea ID="gaDashboard" runat="server" Title="My Welririx">
            <h4>Expiring surety bonds</h4>
            <wx:Grid ID="grdBonds" runat="server" />
            <p><wx:DropDownBox ID="ddBondCommands" runat="server" />
               <wx:Button ID="btBondCommand" runat="server" Text="Go" OnClick="OnBondCommand" /></p>
            <h4>My managed accounts</h4>
            <wx:Grid ID="grdManagedAccounts" runat="server" />
            <wx:Button ID="btEditPreferences" runat="server" Text="Managed accounts preferences" OnClick="OnEditPreferences" />
            <wx:UserControlContainer ID="UserControlContainer1" runat="server" />
            <wx:Button ID="btSavePreferences" runat="server" Text="Save preferences" OnClick="OnSavePreferences" />
        </wx:GroupArea>
        <wx:GroupArea ID="gaUtilAcct" runat="server" Title="Utility accounts of an address or a contact">
            <p>Key <wx:EditBox ID="ebUtilAcctKey" runat="server" />
               <wx:Button ID="btUtilAcctAddr" runat="server" Text="Address" CommandArgument="DMTabUtilAcctAddr" CommandName="tabUtilAcctAddr" OnClick="OnUtilAcctTab" />
               <wx:Button ID="btUtilAcctContact" runat="server" Text="Contact" CommandArgument="DMTabUtilAcctContact" CommandName="tabUtilAcctContact" OnClick="OnUtilAcctTab" /></p>
            <wx:TabPane ID="tpUtilAcct" runat="server">
                <wx:TabPage ID="tabUtilAcctAddr" runat="server" Title="Address Utility Accounts" />
                <wx:TabPage ID="tabUtilAcctContact" runat="server" Title="Contact Utility Accounts" />
            </wx:TabPane>
        </wx:GroupArea>
    </asp:PlaceHolder>
</form>
</body>
</html>
