<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">
    // The start page: a request without an applet starts Lookup Account, and the page then
    // hosts whichever applet's user control the request names.
    protected override void OnPreInit(EventArgs e)
    {
        StartMoniker = "Welririx.Billing.LookupAccountApplet";
        base.OnPreInit(e);
    }

    // Below Lookup Account the page plays the product screens that host plug-ins.
    protected override void OnLoad(EventArgs e)
    {
        phHost.Visible = Applet != null && Applet.Moniker == StartMoniker;
        base.OnLoad(e);
    }

    // The maintenance screen: fills its utility accounts tab for the typed address or contact key.
    void OnUtilAcctTab(object sender, EventArgs e)
    {
        const string moniker = "Welririx.BillingAccount.UtilAcctDMApplet";
        if (ContainedApplet(moniker) == null)
            Show(Applet.CallChildApplet(moniker, null));
        int key;
        int.TryParse(ebUtilAcctKey.Text, out key);
        RaiseRule(ContainedApplet(moniker), "tpUtilAcct", ((Welririx.UI.Web.Controls.Button)sender).CommandArgument, new object[] { "tabUtilAcct", key });
    }

    // The dashboard: the preference editor of My Managed Accounts, whose choices it saves for the user.
    const string m_EditManagedAccounts = "Welririx.Billing.EditMyWelririxManagedAccountsApplet";

    void OnEditPreferences(object sender, EventArgs e)
    {
        if (ContainedApplet(m_EditManagedAccounts) == null)
            Show(Applet.CallChildApplet(m_EditManagedAccounts, null,
                new Welririx.UI.Web.Controls.MyWelririxItemUserConfig { Title = "My Managed Accounts", RefreshRate = 5 }, new Dictionary<string, object>()));
    }

    void OnSavePreferences(object sender, EventArgs e)
    {
        var editor = ContainedApplet(m_EditManagedAccounts) as Welririx.UI.Web.Controls.IMyWelririxPreferenceApplet;
        var prefs = new Dictionary<string, object>();
        if (editor != null)
            Show(editor.StorePreferences(prefs));
        foreach (var pref in prefs)
            Applet.CurrentUser.Preferences.Set(pref.Value, pref.Key);
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Welririx Billing</title></head>
<body>
<form id="form1" runat="server">
    <wx:UserControlContainer ID="uccView" runat="server" />
    <asp:PlaceHolder ID="phHost" runat="server">
        <wx:GroupArea ID="gaUtilAcct" runat="server" Title="Utility accounts of an address or a contact">
            <p>Key <wx:EditBox ID="ebUtilAcctKey" runat="server" />
               <wx:Button ID="btUtilAcctAddr" runat="server" Text="Address" CommandArgument="DMTabUtilAcctAddr" OnClick="OnUtilAcctTab" />
               <wx:Button ID="btUtilAcctContact" runat="server" Text="Contact" CommandArgument="DMTabUtilAcctContact" OnClick="OnUtilAcctTab" /></p>
            <wx:GroupBox ID="tpUtilAcct" runat="server"><wx:UserControlContainer ID="tabUtilAcct" runat="server" /></wx:GroupBox>
        </wx:GroupArea>
        <wx:GroupArea ID="gaDashboard" runat="server" Title="My Welririx">
            <wx:Button ID="btEditPreferences" runat="server" Text="Managed accounts preferences" OnClick="OnEditPreferences" />
            <wx:UserControlContainer ID="UserControlContainer1" runat="server" />
            <wx:Button ID="btSavePreferences" runat="server" Text="Save preferences" OnClick="OnSavePreferences" />
        </wx:GroupArea>
    </asp:PlaceHolder>
</form>
</body>
</html>
