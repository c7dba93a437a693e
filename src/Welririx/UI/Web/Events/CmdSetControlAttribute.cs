namespace Welririx.UI.Web.Events
{
    /// <summary>Sets an attribute of a control in the browser: disabled, readonly, ... (on or off).</summary>
    public class CmdSetControlAttribute : Command
    {
        public string ControlID { get; private set; }
        public string Attribute { get; private set; }
        public bool On { get; private set; }

        public CmdSetControlAttribute(string controlID, string attribute, bool on)
        {
            ControlID = controlID;
            Attribute = attribute;
            On = on;
        }

        public override string ToScript()
        {
            return "wxSetAttribute(" + Quote(ControlID) + "," + Quote(Attribute) + "," + (On ? "true" : "false") + ");";
        }
    }
}
