using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// A page that shows an applet. It finds the applet from the request (?applet=id), loads
    /// the applet's user control when its view is one, runs the applet's life around the
    /// request and the rules that its controls raise, and writes the applet's messages and
    /// commands into the response.
    /// </summary>
    public class Page : System.Web.UI.Page
    {
        /// <summary>The page that hosts applets whose view is a user control.</summary>
        internal const string HostPage = "~/Default.aspx";

        private const string m_SVDynamic = "Welririx.DynamicControls";
        private readonly List<Command> m_Commands = new List<Command>();
        private HashSet<Control> m_MarkupControls;

        /// <summary>A control that the applet added at run time, as the next request builds it again.</summary>
        private class DynamicEntry
        {
            public string ParentUniqueID;
            /// <summary>The entry of a parent added at run time too (which may have no ID), or -1.</summary>
            public int ParentEntry;
            public int Index;
            public Type Type;
            public Dictionary<string, object> Properties;
        }
        private readonly List<string> m_Messages = new List<string>();

        /// <summary>The first control of the form, on every request so that the controls after it keep their places: the messages.</summary>
        private readonly LiteralControl m_MessageBox = new LiteralControl();

        public VisualApplet Applet { get; private set; }

        /// <summary>The applet's view when the request came.</summary>
        private string m_ShownView;

        /// <summary>Whether this page is the second window that its applet opened from its view
        /// (VisualApplet.ModalView): the view's run-time controls, values and commands stay the view's.</summary>
        internal bool IsModalView { get; private set; }

        private readonly ScriptManager m_ScriptMgr = new ScriptManager();

        public ScriptManager ScriptMgr
        {
            get { return m_ScriptMgr; }
        }

        /// <summary>The moniker that a request without an applet starts (the start page sets it).</summary>
        protected string StartMoniker { get; set; }

        /// <summary>The file name of the applet's view, such as "AccountInformationViewer.aspx".</summary>
        public string ViewPage
        {
            get { return Applet != null && Applet.ViewUrl != null ? Path.GetFileName(Applet.ViewUrl) : null; }
        }

        public Result AddCommand(Command command)
        {
            m_Commands.Add(command);
            return Result.Success;
        }

        /// <summary>Makes the tab page of a fill command the current page of its tab pane.</summary>
        public Result AddCommand(CmdFillTab fill)
        {
            TabPage tab = fill.FindTabPage();
            if (tab != null)
                ((TabPane)tab.Parent).Current = tab;
            return Result.Success;
        }

        /// <summary>The child of a moniker of this page's applet, which the page hosts (a plug-in of its
        /// screen), or null; the page is then that applet's page too.</summary>
        public VisualApplet HostedApplet(string moniker)
        {
            VisualApplet applet = Applet == null ? null : AppletManager.Children(Applet.AppletID).Select(AppletManager.Get)
                .FirstOrDefault(a => a != null && a.Moniker == moniker);
            if (applet != null)
                m_Hosted.Add(applet);
            return applet;
        }

        private readonly HashSet<VisualApplet> m_Hosted = new HashSet<VisualApplet>();

        /// <summary>Whether the page shows the applet's view: its own applet's or one it hosts.</summary>
        internal bool Shows(VisualApplet applet)
        {
            return Applet == applet || m_Hosted.Contains(applet);
        }

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
            // Amounts are in dollars, as the applets write them ("$" + amount); dates stay in the invariant form.
            System.Globalization.CultureInfo culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.CurrencySymbol = "$";
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            Applet = AppletManager.Get(Request.QueryString["applet"]);
            m_ShownView = Applet != null ? Applet.ViewUrl : null;
            IsModalView = Applet != null && Applet.ModalView != null
                && string.Equals(VirtualPathUtility.ToAbsolute(Applet.ModalView), Request.Path, StringComparison.OrdinalIgnoreCase);
            if (Applet == null && StartMoniker != null && !IsPostBack)
            {
                VisualApplet start = AppletManager.Create(StartMoniker, null);
                Result result = start.InvokeRule("InitView", null);
                if (result.IsSuccess)
                    Response.Redirect(Request.Path + "?applet=" + start.AppletID, true);
                Show(result);
                return;
            }
            if (Applet == null)
            {
                m_Messages.Add(LocalStrings.Load("AppletExpired"));
                return;
            }
            if (Applet.ViewUrl != null && Applet.ViewUrl.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase))
            {
                UserControlContainer container = FindControlByID(this, "uccView") as UserControlContainer;
                if (container != null)
                    container.LoadUserControl(Applet.ViewUrl);
            }
        }

        /// <summary>The applets contained in this page's applet, whose views are on this page too.</summary>
        private List<VisualApplet> ContainedApplets()
        {
            return AppletManager.Children(Applet.AppletID).Select(AppletManager.Get).OfType<ContainedVisualApplet>().Cast<VisualApplet>().ToList();
        }

        /// <summary>After the markup's controls: the controls the applet added at run time come back.</summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Form != null)
                Form.Controls.AddAt(0, m_MessageBox);
            List<KeyValuePair<string, string>> waiting = new List<KeyValuePair<string, string>>();
            if (Applet != null && !IsModalView)
                foreach (VisualApplet applet in new[] { Applet }.Concat(ContainedApplets()))
                    foreach (KeyValuePair<string, string> swap in applet.Swaps)
                        if (LoadSwap(swap.Key, swap.Value) == null)
                            waiting.Add(swap);
            m_MarkupControls = new HashSet<Control>(AllControls(this));
            List<DynamicEntry> entries = Applet != null && !IsModalView ? Applet.GetStateValue(m_SVDynamic) as List<DynamicEntry> : null;
            if (entries == null)
                return;
            List<Control> created = new List<Control>();
            foreach (DynamicEntry entry in entries)
            {
                Control control = (Control)Activator.CreateInstance(entry.Type);
                created.Add(control);
                Control parent = entry.ParentEntry >= 0 ? created[entry.ParentEntry] : entry.ParentUniqueID == null ? (Control)Form : AllControls(this).FirstOrDefault(c => c.UniqueID == entry.ParentUniqueID);
                if (parent == null)
                    continue;
                foreach (KeyValuePair<string, object> property in entry.Properties)
                    entry.Type.GetProperty(property.Key).SetValue(control, property.Value);
                parent.Controls.AddAt(Math.Min(entry.Index, parent.Controls.Count), control);
                // A swap into a container added at run time loads once the container is back.
                foreach (KeyValuePair<string, string> swap in waiting.ToList())
                    if (LoadSwap(swap.Key, swap.Value) != null)
                        waiting.Remove(swap);
            }
        }

        /// <summary>The run-time controls of the view, each with its parent, place and settings.</summary>
        private List<DynamicEntry> DynamicControls()
        {
            List<DynamicEntry> entries = new List<DynamicEntry>();
            List<Control> kept = new List<Control>();
            foreach (Control control in AllControls(this))
            {
                int parentEntry = kept.IndexOf(control.Parent);
                if (m_MarkupControls.Contains(control) || (parentEntry < 0 && HasDynamicAncestorWithoutID(control)) || InRunTimeUserControl(control))
                    continue;
                kept.Add(control);
                entries.Add(new DynamicEntry
                {
                    ParentUniqueID = control.Parent == Form || parentEntry >= 0 ? null : control.Parent.UniqueID,
                    ParentEntry = parentEntry,
                    Index = control.Parent.Controls.IndexOf(control),
                    Type = control.GetType(),
                    Properties = Settings(control)
                });
            }
            return entries;
        }

        /// <summary>Whether the control is, or is in, a user control loaded at run time: what loads it loads it again.</summary>
        private bool InRunTimeUserControl(Control control)
        {
            for (; control != null; control = control.Parent)
                if (control is UserControl && !m_MarkupControls.Contains(control))
                    return true;
            return false;
        }

        private bool HasDynamicAncestorWithoutID(Control control)
        {
            return control.Parent == null || (control.Parent != Form && control.Parent.ID == null);
        }

        /// <summary>The simple settings of a control: its own public properties, its text and its look.</summary>
        private static Dictionary<string, object> Settings(Control control)
        {
            Dictionary<string, object> settings = new Dictionary<string, object>();
            foreach (System.Reflection.PropertyInfo property in control.GetType().GetProperties())
            {
                if (!property.CanWrite || !property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                Type type = property.PropertyType;
                bool simple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(System.Web.UI.WebControls.Unit);
                bool ours = property.DeclaringType.Namespace == typeof(Page).Namespace;
                if (simple && (ours || new[] { "ID", "Text", "Visible", "Enabled", "ToolTip", "CssClass", "Width", "Height", "Checked", "MaxLength" }.Contains(property.Name)))
                    settings[property.Name] = property.GetValue(control);
            }
            return settings;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Applet == null)
                return;
            Show(Applet.RunRetrieveState());
            foreach (VisualApplet contained in ContainedApplets())
                Show(contained.RunRetrieveState());
            if (!IsPostBack && !IsModalView)
                Show(Applet.RunFirstShow());
            foreach (KeyValuePair<string, object> pending in Applet.PendingValues.ToList())
            {
                IValueControl control = FindViewControl(pending.Key) as IValueControl;
                if (control != null)
                    control.Value = pending.Value;
            }
            Applet.PendingValues.Clear();
            foreach (KeyValuePair<string, bool> pending in Applet.PendingVisibility.ToList())
            {
                Control control = FindViewControl(pending.Key);
                if (control != null)
                    control.Visible = pending.Value;
            }
            Applet.PendingVisibility.Clear();
            // A box that was not posted (disabled, or not shown) leaves its component as it is; a value
            // that its property cannot take is reported, and the post then raises no rule (nothing is saved).
            if (IsPostBack)
                foreach (ISearchField field in ViewControls().OfType<ISearchField>().Where(f => !string.IsNullOrEmpty(f.Bind)
                    && (f is CheckBox || Request.Form[((Control)f).UniqueID] != null)))
                {
                    object component = Applet.CompList.GetByID(field.Bind.Split('.')[0]);
                    try
                    {
                        if (component != null)
                            Welririx.Core.Business.PropertyPath.Set(component, field.Bind, field.Value);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                    {
                        m_Invalid = true;
                        m_Messages.Add(LocalStrings.Load("InvalidValue", (field as EditBox)?.LabelText ?? field.Bind.Split('.').Last(), field.Value));
                    }
                }
            Show(Applet.RunPendingCloses());
            // A rule posted by script (a message box's answer, a menu command): "Rule|argument|source".
            if (IsPostBack && !m_Invalid && Request.Form["__EVENTTARGET"] == "wxrule")
            {
                string[] rule = (Request.Form["__EVENTARGUMENT"] ?? "").Split('|');
                RaiseRule(rule.Length > 2 ? rule[2] : null, rule[0], rule.Length > 1 && rule[1].Length > 0 ? new object[] { rule[1] } : null);
            }
        }

        /// <summary>Whether a bound box of the post held a value that its property cannot take.</summary>
        private bool m_Invalid;

        /// <summary>A control's rule is not raised when a bound box held an invalid value.</summary>
        protected override void RaisePostBackEvent(IPostBackEventHandler sourceControl, string eventArgument)
        {
            if (!m_Invalid)
                base.RaisePostBackEvent(sourceControl, eventArgument);
        }

        /// <summary>After the rules, a grid whose Bind names a collection of the applet's CompList, or a
        /// collection property of a component there ("ViewAccount.Refunds"), lists it as it is now;
        /// a grid that a rule filled from a table of its own keeps that table.</summary>
        private void ShowBoundComponents()
        {
            foreach (Grid grid in ViewControls().OfType<Grid>().Where(g => !string.IsNullOrEmpty(g.Bind) && !g.State.FilledFromTable))
            {
                System.Collections.IEnumerable collection = BoundValue(grid.Bind) as System.Collections.IEnumerable;
                if (collection != null)
                    Show(grid.AddData(collection));
            }
        }

        /// <summary>What a bind names: a component of the applet's CompList ("PaymentCollection"), or
        /// the value of a property path from one ("ViewAccount.Refunds"); null when the component is not there.</summary>
        private object BoundValue(string bind)
        {
            object component = Applet.CompList.GetByID(bind.Split('.')[0]);
            return component != null && bind.Contains(".") ? Core.Business.PropertyPath.Get(component, bind) : component;
        }

        /// <summary>Loads a user control into the container of an ID or client ID; the container's
        /// client ID, or null when the view has no such container. The control's controls come back
        /// with the swap on the requests that follow, not as run-time controls.</summary>
        internal string LoadSwap(string containerID, string url)
        {
            UserControlContainer container = ViewControls().OfType<UserControlContainer>()
                .FirstOrDefault(c => c.ID == containerID || c.ClientID == containerID);
            if (container == null)
                return null;
            container.LoadUserControl(url);
            if (m_MarkupControls != null)
                m_MarkupControls.UnionWith(AllControls(container));
            return container.ClientID;
        }

        /// <summary>After the rules: a tab pane whose current page is still empty has its page's rule fill it.</summary>
        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (Applet != null)
                ShowBoundComponents();
            foreach (TabPane pane in ViewControls().OfType<TabPane>().ToList())
            {
                TabPage current = pane.Current;
                if (current != null && current.Visible && pane.Visible && !string.IsNullOrEmpty(current.RuleId)
                    && current.Controls.OfType<Control>().All(c => c is LiteralControl))
                    RaiseRule(pane.ID, current.RuleId, new object[] { current.ID });
            }
        }

        /// <summary>Takes the view back to its markup: run-time controls and loaded user controls go.</summary>
        internal void ResetView()
        {
            foreach (UserControlContainer container in ViewControls().OfType<UserControlContainer>().ToList())
                if (container.Controls.OfType<UserControl>().Any() && container.ID != "uccView")
                    container.Controls.Clear();
            foreach (Control control in AllControls(this).Where(c => !m_MarkupControls.Contains(c)).ToList())
                if (control.Parent != null && m_MarkupControls.Contains(control.Parent))
                    control.Parent.Controls.Remove(control);
        }

        /// <summary>The controls whose value a rule set on this request (a popup's choice handed back).</summary>
        internal readonly HashSet<IValueControl> SetByRule = new HashSet<IValueControl>();

        /// <summary>The controls show the values of the components they are bound to; a number that is not set,
        /// or a control whose value a rule set over its posted one, leaves its control as it is.</summary>
        private void BindFromComponents()
        {
            foreach (IValueControl field in ViewControls().OfType<IValueControl>().Where(f => !SetByRule.Contains(f)))
            {
                string bind = field is ISearchField ? ((ISearchField)field).Bind : field is Label ? ((Label)field).Bind : null;
                int dot = bind != null ? bind.LastIndexOf('.') : -1;
                object owner = dot > 0 ? BoundValue(bind.Substring(0, dot)) : null;
                string property = dot > 0 ? bind.Substring(dot + 1) : null;
                bool found;
                object value = owner != null ? Core.Business.BusinessComponent.PropertyValue(owner, property, out found) : null;
                Core.Business.BusinessComponent component = owner as Core.Business.BusinessComponent;
                if (value != null && (value is string || value.GetType().IsValueType) && !Core.Business.BusinessComponent.IsNull(value)
                    && !(component != null && component.IsUnset(property, value)))
                    field.Value = value is decimal ? ((decimal)value).ToString("C") : value;
            }
        }

        /// <summary>Raises an applet rule for a control: the applet's public method of that name.</summary>
        public void RaiseRule(string sourceID, string rule, object[] args)
        {
            RaiseRule(Applet, sourceID, rule, args);
        }

        /// <summary>Raises a rule of the given applet (the page's or one it contains).</summary>
        public void RaiseRule(VisualApplet applet, string sourceID, string rule, object[] args)
        {
            if (applet == null || string.IsNullOrEmpty(rule))
                return;
            applet.VContext.SourceID = sourceID;
            applet.VContext.Data = args;
            Show(applet.InvokeRule(rule, args));
        }

        /// <summary>Opens another applet as a child of this page's applet (a grid's zoom).</summary>
        public void CallApplet(string sourceID, string moniker, object key)
        {
            Applet.VContext.SourceID = sourceID;
            Show(Applet.CallChildApplet(moniker, null, key));
        }

        /// <summary>Adds the messages of a result to those the page shows.</summary>
        public void Show(Result result)
        {
            foreach (Result message in result.Messages)
                if (!string.IsNullOrEmpty(message.Description) && message.Severity >= ResultSeverity.Warning && !m_Messages.Contains(message.Description))
                    m_Messages.Add(message.Description);
        }

        internal void ShowMessage(string message)
        {
            m_Messages.Add(message);
        }

        /// <summary>The value a control of the applet's view had when the view last showed.</summary>
        internal object KeptValue(string id)
        {
            if (Applet == null)
                return null;
            object value;
            if (Applet.PendingValues.TryGetValue(id, out value))
                return value;
            return Applet.KeptValues.TryGetValue(id, out value) ? value : null;
        }

        /// <summary>The control of the view with that ID, or null.</summary>
        public Control FindViewControl(string id)
        {
            return FindControlByID(this, id);
        }

        internal IEnumerable<Control> ViewControls()
        {
            return AllControls(this).Where(c => c.ID != null);
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                    yield return inner;
            }
        }

        private static Control FindControlByID(Control parent, string id)
        {
            return AllControls(parent).FirstOrDefault(c => c.ID == id);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // A control kept in the applet's state from an earlier request (the profile's group areas) comes
            // back with that request's page on its children (Mono gives the new page only to the control added).
            foreach (Control control in AllControls(this).Where(c => c.Page != this))
                control.Page = this;
            foreach (CmdSetInternalButtonDisabled command in m_Commands.Concat(Applet != null ? Applet.PendingCommands : new List<Command>()).OfType<CmdSetInternalButtonDisabled>())
            {
                System.Web.UI.WebControls.WebControl button = FindViewControl(command.ButtonID) as System.Web.UI.WebControls.WebControl;
                if (button != null)
                    button.Enabled = !command.Disabled;
            }
            if (Applet != null)
            {
                foreach (VisualApplet contained in ContainedApplets())
                {
                    if (!contained.Shown)
                        Show(contained.RunFirstShow());
                    contained.Shown = true;
                    contained.RunSaveState();
                }
                BindFromComponents();
                Applet.RunSaveState();
                if (!IsModalView)
                {
                    Applet.SaveStateValue(m_SVDynamic, DynamicControls());
                    Applet.KeepValues(ViewControls().OfType<IValueControl>());
                    m_Commands.InsertRange(0, Applet.PendingCommands);
                    Applet.PendingCommands.Clear();
                }
            }
            // A rule that named another page as the applet's view (SetViewPage) moves the window there.
            if (Applet != null && IsPostBack && Applet.ViewUrl != m_ShownView && Applet.ViewUrl != null
                && Applet.ViewUrl.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) && AppletManager.Get(Applet.AppletID) != null)
            {
                Applet.PendingCommands.AddRange(m_Commands);
                Response.Redirect(VirtualPathUtility.ToAbsolute(Applet.ViewUrl) + "?applet=" + Applet.AppletID, true);
            }
            if (Applet != null && Applet.ViewTitle != null)
                Title = Applet.ViewTitle;
            StringBuilder script = new StringBuilder();
            foreach (Command command in m_Commands)
                script.AppendLine(command.ToScript());
            if (script.Length > 0)
                ClientScript.RegisterStartupScript(typeof(Page), "commands", script.ToString(), true);
            ClientScript.RegisterClientScriptInclude("welririx", ResolveUrl("~/Scripts/welririx.js"));
            foreach (ScriptFileReference include in ScriptMgr.Includes)
                if (include.Path.EndsWith(".css") && Header != null)
                    Header.Controls.Add(new LiteralControl("<link rel=\"stylesheet\" href=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl(include.Path)) + "\" />"));
                else if (!include.Path.EndsWith(".css"))
                    ClientScript.RegisterClientScriptInclude(include.Path, ResolveUrl(include.Path));
            ClientScript.GetPostBackEventReference(this, "");
            if (m_Messages.Count > 0)
                m_MessageBox.Text = "<div class=\"wx-messages\">"
                    + string.Join("", m_Messages.Select(m => "<p>" + HttpUtility.HtmlEncode(m) + "</p>")) + "</div>";
        }
    }
}
