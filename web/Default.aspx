<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<script runat="server">
    // The start page: a request without an applet starts Lookup Account, and the page then
    // hosts whichever applet's user control the request names.
    protected override void OnPreInit(EventArgs e)
    {
        StartMoniker = "Welririx.Billing.LookupAccountApplet";
        base.OnPreInit(e);
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Welririx Billing</title></head>
<body>
<form id="form1" runat="server">
    <wx:UserControlContainer ID="uccView" runat="server" />
</form>
</body>
</html>
