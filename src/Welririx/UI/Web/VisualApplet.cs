using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
    /// <summary>Whether a page checks its controls' input before a rule runs.</summary>
    public enum PageValidationMode
    {
        On,
        Off,
        NotNecessary
    }

    /// <summary>
    /// The logic behind a view. Created by its moniker; its life is InitView (with the caller's
    /// arguments), then SetDefaultValues and InitialLoad when its view first shows,
    /// RetrieveStateSettings and SaveStateSettings around each request of its view, and
    /// CleanUpStateSettings when it leaves. Its state lives in the session under its id.
    /// </summary>
    public class VisualApplet
    {
        private const string m_SVViewPage = "Welririx.ViewPage";
        private const string m_SVValues = "Welririx.ControlValues";
        private const string m_SVPending = "Welririx.PendingValues";
        private const string m_SVCommands = "Welririx.PendingCommands";
        private const string m_SVModalView = "Welririx.ModalView";

        private AppletManager.Record m_Record;
        private readonly ViewContext m_VContext = new ViewContext();

        public string AppletID { get; private set; }

        /// <summary>Whether the page checks its controls' input before a rule runs.</summary>
        public PageValidationMode PageValidationMode { get; set; }

        public string Moniker
        {
            get { return GetType().FullName; }
        }

        internal void Attach(string id, AppletManager.Record record)
        {
            AppletID = id;
            m_Record = record;
        }

        #region Views

        /// <summary>The site folder of the applet's product: ~/Billing for Welririx.Billing.</summary>
        protected virtual string PagePath
        {
            get
            {
                string ns = GetType().Namespace;
                return "~/" + (ns.StartsWith("Welririx.") ? ns.Substring("Welririx.".Length) : ns).Replace('.', '/');
            }
        }

        protected virtual string PageUrl
        {
            get { return null; }
        }

        /// <summary>The page or user control that shows this applet now.</summary>
        public string ViewUrl
        {
            get { return (string)GetStateValue(m_SVViewPage); }
        }

        /// <summary>The page that shows this applet, when the current request is for its view.</summary>
        public virtual Controls.Page Page
        {
            get
            {
                Controls.Page page = CurrentPage;
                return page != null && page.Shows(this) ? page : null;
            }
        }

        /// <summary>The page of the current request, whichever applet it shows.</summary>
        internal static Controls.Page CurrentPage
        {
            get { return HttpContext.Current != null ? HttpContext.Current.Handler as Controls.Page : null; }
        }

        public ViewContext VContext
        {
            get
            {
                m_VContext.Page = Page;
                return m_VContext;
            }
        }

        public virtual Result InitView()
        {
            return SetViewPage(PageUrl);
        }

        /// <summary>Names the page or user control that shows this applet.</summary>
        protected Result SetViewPage(string url)
        {
            SaveStateValue(m_SVViewPage, url);
            return Result.Success;
        }

        /// <summary>Names the view; unless the view is kept, it is shown anew: as its markup, without
        /// the user controls loaded into it and the controls added at run time.</summary>
        protected Result SetViewPage(string url, bool keepView)
        {
            Result result = SetViewPage(url);
            if (!keepView)
            {
                Swaps.Clear();
                if (Page != null)
                    Page.ResetView();
            }
            return result;
        }

        /// <summary>Shows the view in a new browser window, opened by the page of the current request.</summary>
        public Result OpenWindow(string url, int width, int height)
        {
            SetViewPage(url);
            string address = VirtualPathUtility.ToAbsolute(url) + "?applet=" + AppletID;
            AddCommandToCurrentPage(new CmdOpenWindow(address, width, height, false));
            return Result.Success;
        }

        public Result OpenModalWindow(string url, int width, int height)
        {
            return OpenModalWindow(url, width, height, null);
        }

        public Result OpenModalWindow(string url, int width, int height, string title)
        {
            // From its own shown view, the applet opens a second window on another page of its own.
            if (Page != null && ViewUrl != null && url != ViewUrl)
                SaveStateValue(m_SVModalView, url);
            else
                SetViewPage(url);
            string address = VirtualPathUtility.ToAbsolute(url.EndsWith(".ascx") ? Controls.Page.HostPage : url) + "?applet=" + AppletID;
            AddCommandToCurrentPage(new CmdOpenWindow(address, width, height, true));
            return Result.Success;
        }

        /// <summary>
        /// Closes this applet's window and hands the arguments to the parent's close delegate: now
        /// when the parent's page is the current one, else on the request of the parent's page that
        /// the closing window posts back.
        /// </summary>
        public Result CloseModalView(params object[] args)
        {
            return CloseModalView(true, args);
        }

        /// <summary>The page of the second window that the applet opened from its own view, or null.</summary>
        internal string ModalView
        {
            get { return (string)GetStateValue(m_SVModalView); }
        }

        /// <summary>Whether the current request is from that second window.</summary>
        internal bool InModalView
        {
            get { return Page != null && Page.IsModalView; }
        }

        /// <summary>As CloseModalView(args), the window closing only when asked. The applet's second
        /// window only closes, and the rule that args[0] names runs when the applet's view next shows.</summary>
        public Result CloseModalView(bool closeWindow, params object[] args)
        {
            Result result = Result.Success;
            if (closeWindow)
                AddCommandToCurrentPage(new CmdCloseWindow());
            if (InModalView)
            {
                SaveStateValue(m_SVModalView, null);
                if (args.Length > 0 && args[0] is string)
                    PendingCloses.Add(new object[] { args[0], null, new object[0] });
                return result;
            }
            VisualApplet parent = AppletManager.Get(m_Record.ParentID);
            string method = m_Record.CloseMethod;
            string source = m_Record.CloseSourceID;
            Leave();
            if (parent != null && method != null)
            {
                if (parent.Page != null)
                {
                    parent.m_VContext.SourceID = source;
                    result += parent.InvokeRule(method, args);
                }
                else
                    parent.PendingCloses.Add(new object[] { method, source, args });
            }
            return result;
        }

        private List<object[]> PendingCloses
        {
            get
            {
                List<object[]> list = GetStateValue("Welririx.PendingCloses") as List<object[]>;
                if (list == null)
                    SaveStateValue("Welririx.PendingCloses", list = new List<object[]>());
                return list;
            }
        }

        /// <summary>Calls the close delegates of the children that closed since this applet's page last showed.</summary>
        internal Result RunPendingCloses()
        {
            Result result = Result.Success;
            List<object[]> closes = PendingCloses.ToList();
            PendingCloses.Clear();
            foreach (object[] close in closes)
            {
                m_VContext.SourceID = (string)close[1];
                result += InvokeRule((string)close[0], (object[])close[2]);
            }
            return result;
        }

        /// <summary>The parent that opened this applet, as the child calls it back.</summary>
        public VisualDelegate ParentDelegate
        {
            get
            {
                VisualApplet parent = AppletManager.Get(m_Record.ParentID);
                return parent != null ? new VisualDelegate(parent.AppletID, parent.Moniker, null) : null;
            }
        }

        /// <summary>Whether the view of a contained applet has had its first show.</summary>
        internal bool Shown
        {
            get { return true.Equals(GetStateValue("Welririx.Shown")); }
            set { SaveStateValue("Welririx.Shown", value); }
        }

        private void AddCommandToCurrentPage(Command command)
        {
            Controls.Page page = CurrentPage;
            if (page != null)
                page.AddCommand(command);
        }

        /// <summary>Shows a command on this applet's page now, or when its page next shows.</summary>
        internal void AddCommand(Command command)
        {
            if (Page != null)
                Page.AddCommand(command);
            else
                PendingCommands.Add(command);
        }

        internal List<Command> PendingCommands
        {
            get
            {
                List<Command> list = GetStateValue(m_SVCommands) as List<Command>;
                if (list == null)
                    SaveStateValue(m_SVCommands, list = new List<Command>());
                return list;
            }
        }

        #endregion

        #region Life

        protected virtual Result SetDefaultValues()
        {
            return Result.Success;
        }

        protected virtual Result InitialLoad()
        {
            return Result.Success;
        }

        /// <summary>The first show of a user control that was loaded into a container of the view
        /// (the container's client ID).</summary>
        protected virtual Result InitialLoad(string id)
        {
            return Result.Success;
        }

        /// <summary>Goes on with a rule after a child applet that validates for this one has answered.</summary>
        protected virtual Result CheckContinue()
        {
            return Result.Success;
        }

        protected virtual Result RetrieveStateSettings()
        {
            return Result.Success;
        }

        protected virtual void SaveStateSettings()
        {
        }

        protected virtual void CleanUpStateSettings()
        {
        }

        /// <summary>A new applet's default values (its components), set before its InitView.</summary>
        internal Result RunSetDefaults()
        {
            return SetDefaultValues();
        }

        /// <summary>The first show of the view.</summary>
        internal Result RunFirstShow()
        {
            return InitialLoad();
        }

        internal Result RunRetrieveState()
        {
            return RetrieveStateSettings();
        }

        internal void RunSaveState()
        {
            SaveStateSettings();
        }

        /// <summary>Ends this applet and its children: their state is cleaned up and their records go.</summary>
        internal void Leave()
        {
            CancelChildApplets();
            CleanUpStateSettings();
            AppletManager.Remove(AppletID);
        }

        protected void CancelChildApplets()
        {
            foreach (string id in AppletManager.Children(AppletID).ToList())
            {
                VisualApplet child = AppletManager.Get(id);
                if (child != null)
                    child.Leave();
            }
        }

        #endregion

        #region State

        public void SaveStateValue(string name, object value)
        {
            m_Record.State[name] = value;
        }

        public object GetStateValue(string name)
        {
            object value;
            return m_Record.State.TryGetValue(name, out value) ? value : null;
        }

        public T GetStateValue<T>(string name)
        {
            return (T)GetStateValue(name);
        }

        public void ClearStateValue(string name)
        {
            m_Record.State.Remove(name);
        }

        #endregion

        #region Users and strings

        public SignedInUser CurrentUser
        {
            get { return SignedInUser.Current; }
        }

        public StringResources Strings
        {
            get { return ServerApplication.Strings; }
        }

        public string LoadLocalString(string key, params object[] args)
        {
            return LocalStrings.Load(key, args);
        }

        public Result LoadLocalString(ref string text, string key)
        {
            text = LocalStrings.Load(key);
            return Result.Success;
        }

        #endregion

        #region Components

        /// <summary>The applet's components by ID, kept with its state.</summary>
        public ComponentList CompList
        {
            get
            {
                ComponentList list = GetStateValue("Welririx.CompList") as ComponentList;
                if (list == null)
                    SaveStateValue("Welririx.CompList", list = new ComponentList());
                return list;
            }
        }

        /// <summary>The rule of a view's save button: writes the applet's components.</summary>
        public virtual Result DefaultSaveRule()
        {
            Result result = Result.Success;
            foreach (IComponent component in CompList.Components.OfType<IComponent>())
                result += component.Update();
            return result;
        }

        public object NewComponent(string moniker)
        {
            return ServerApplication.NewComponent(moniker);
        }

        public object NewComponent(string moniker, object user)
        {
            return ServerApplication.NewComponent(moniker, user);
        }

        public T NewComponent<T>()
        {
            return ServerApplication.NewComponent<T>();
        }

        /// <summary>A new component of the interface's class, working for the user.</summary>
        public T NewComponent<T>(object user)
        {
            T component = ServerApplication.NewComponent<T>();
            if (component is IComponent)
                ((IComponent)component).UserInfo = user as SignedInUser;
            return component;
        }

        #endregion

        #region Child applets and rules

        /// <summary>
        /// Creates the applet of a moniker as a child of this one and calls its InitView with the
        /// arguments; the delegate is called when the child closes. A moniker whose applet is not
        /// in this program gives an error.
        /// </summary>
        public Result CallChildApplet(string moniker, EventDelegate closeDelegate, params object[] args)
        {
            VisualApplet child = AppletManager.Create(moniker, this);
            if (child == null)
            {
                Result missing = new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("AppletNotAvailable", moniker));
                if (CurrentPage != null)
                    CurrentPage.Show(missing);
                return missing;
            }
            if (closeDelegate != null)
            {
                child.m_Record.CloseMethod = closeDelegate.Method.Name;
                child.m_Record.CloseSourceID = m_VContext.SourceID;
            }
            Result result = child.Invoke("InitView", args ?? new object[0]);
            if (result.HasFailed)
                child.Leave();
            else
                child.SaveStateSettings();
            return result;
        }

        /// <summary>Calls a method of a hosted child applet.</summary>
        public Result CallChildApplet(VisualDelegate child, string method, object[] args)
        {
            return CallEventProc(child.AppletID, child.Moniker, method, args, null, Page);
        }

        /// <summary>Calls a public method of this applet by name, as a control's rule does.</summary>
        internal Result InvokeRule(string name, object[] args)
        {
            return Invoke(name, args ?? new object[0]);
        }

        private Result Invoke(string name, object[] args)
        {
            MethodInfo[] methods = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)).ToArray();
            foreach (MethodInfo method in methods.OrderBy(m => m.Name == name ? 0 : 1).ThenBy(m => m.GetParameters().Length == 0 && args.Length > 0 ? 1 : 0)
                .ThenBy(m => m.DeclaringType == GetType() ? 0 : 1))
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] call = Arguments(parameters, args);
                // The applet's own method called with fewer arguments gets null for the reference parameters left.
                if (call == null && method.DeclaringType == GetType() && parameters.Length > args.Length
                    && parameters.Skip(args.Length).All(p => !p.ParameterType.IsValueType))
                    call = Arguments(parameters, args.Concat(new object[parameters.Length - args.Length]).ToArray());
                if (call == null || (call.Length < args.Length && method.DeclaringType.Namespace == typeof(VisualApplet).Namespace))
                    continue;
                object returned = method.Invoke(this, call);
                return returned as Result ?? Result.Success;
            }
            return new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("RuleNotFound", name, Moniker));
        }

        /// <summary>The arguments converted to a method's parameters, or null when they don't fit; an
        /// applet's method without parameters takes none of them.</summary>
        private static object[] Arguments(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length == 0)
                return new object[0];
            if (parameters.Length == 1 && parameters[0].ParameterType == typeof(object[]))
                return new object[] { args };
            if (parameters.Length != args.Length)
                return null;
            object[] call = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                if (args[i] == null || type.IsInstanceOfType(args[i]))
                    call[i] = args[i];
                else if (args[i] is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    try { call[i] = Convert.ChangeType(args[i], type); }
                    catch (FormatException) { return null; }
                }
                else
                    return null;
            }
            return call;
        }

        #endregion

        #region Controls

        /// <summary>The control ID that a name stands for; search applets decorate theirs.</summary>
        protected virtual string ResolveControlID(string name)
        {
            return name;
        }

        public virtual string GetDecoratedName(string name)
        {
            return name;
        }

        /// <summary>While the view just loaded into a container has its InitialLoad(id), FindControl
        /// looks inside that view only (its controls' client IDs start with the container's).</summary>
        private string m_LoadedView;

        public System.Web.UI.Control FindControl(string id)
        {
            if (Page == null)
                return null;
            id = ResolveControlID(id);
            return m_LoadedView == null ? Page.FindViewControl(id)
                : Page.ViewControls().FirstOrDefault(c => c.ID == id && c.ClientID.StartsWith(m_LoadedView + "_"));
        }

        public T FindControl<T>(string id) where T : class
        {
            return FindControl(id) as T;
        }

        /// <summary>The values of the view's controls, by control ID.</summary>
        public System.Collections.IDictionary ControlValues
        {
            get { return KeptValues; }
        }

        /// <summary>The values of the view's controls as the view last showed them.</summary>
        internal Dictionary<string, object> KeptValues
        {
            get
            {
                Dictionary<string, object> values = GetStateValue(m_SVValues) as Dictionary<string, object>;
                if (values == null)
                    SaveStateValue(m_SVValues, values = new Dictionary<string, object>());
                return values;
            }
        }

        /// <summary>Values set while the view was not shown, put into its controls when it next shows.</summary>
        internal Dictionary<string, object> PendingValues
        {
            get
            {
                Dictionary<string, object> values = GetStateValue(m_SVPending) as Dictionary<string, object>;
                if (values == null)
                    SaveStateValue(m_SVPending, values = new Dictionary<string, object>());
                return values;
            }
        }

        /// <summary>Keeps the values of the shown view's controls for requests that don't show it.</summary>
        internal void KeepValues(IEnumerable<IValueControl> controls)
        {
            Dictionary<string, object> values = KeptValues;
            List<KeyValuePair<string, object>> current = controls.Select(c => new KeyValuePair<string, object>(((System.Web.UI.Control)c).ID, c.Value)).ToList();
            values.Clear();
            foreach (KeyValuePair<string, object> value in current)
                values[value.Key] = value.Value;
        }

        public object GetControlValue(string id)
        {
            id = ResolveControlID(id);
            IValueControl control = FindControl(id) as IValueControl;
            if (control != null)
                return control.Value;
            object value;
            if (PendingValues.TryGetValue(id, out value) || KeptValues.TryGetValue(id, out value))
                return value;
            return null;
        }

        public Result SetControlValue(string id, object value)
        {
            id = ResolveControlID(id);
            IValueControl control = FindControl(id) as IValueControl;
            if (control != null)
            {
                control.Value = value;
                Page.SetByRule.Add(control);
            }
            else
                PendingValues[id] = value;
            KeptValues[id] = value;
            return Result.Success;
        }

        /// <summary>The ID of the first control whose ID contains the text, or null.</summary>
        private string IDContaining(string part)
        {
            if (Page != null)
            {
                System.Web.UI.Control control = Page.ViewControls().FirstOrDefault(c => c.ID == part)
                    ?? Page.ViewControls().FirstOrDefault(c => c.ID.Contains(part));
                return control != null ? control.ID : null;
            }
            List<string> keys = KeptValues.Keys.Concat(PendingValues.Keys).ToList();
            return keys.Contains(part) ? part : keys.FirstOrDefault(k => k.Contains(part));
        }

        public object GetControlValueContaining(string part)
        {
            string id = IDContaining(part);
            return id != null ? GetControlValue(id) : null;
        }

        public T GetControlValueContaining<T>(string part)
        {
            object value = GetControlValueContaining(part);
            if (value == null || value is T)
                return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public object GetControlValContaining(string part)
        {
            return GetControlValueContaining(part);
        }

        public T GetControlValContaining<T>(string part)
        {
            return GetControlValueContaining<T>(part);
        }

        public Result SetControlValueContaining(string part, object value)
        {
            string id = IDContaining(part);
            return id != null ? SetControlValue(id, value) : new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("ControlNotFound", part));
        }

        #endregion

        #region Messages

        public Result OpenMessageBox(string message)
        {
            return OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Ok);
        }

        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type)
        {
            AddCommand(new CmdShowMessageBox(message, type));
            return Result.Success;
        }

        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, string title)
        {
            return OpenMessageBox(title + ": " + message, type);
        }

        /// <summary>Shows a message beside a control of the view.</summary>
        public Result SetValidationMessage(string controlID, string message)
        {
            AddCommand(new CmdSetValidationMsg(controlID, message));
            return Result.Success;
        }

        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, EventDelegate answer, CmdShowMessageBox.MessageBoxButton defaultButton)
        {
            return OpenMessageBox(message, type, answer);
        }

        /// <summary>A message box whose answer goes to the delegate's method, as a rule.</summary>
        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, EventDelegate answer)
        {
            AddCommand(new CmdShowMessageBox(message, type) { AnswerRule = answer != null ? answer.Method.Name : null });
            return Result.Success;
        }

        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, string title, object icon, int width, int height,
            bool modal, EventDelegate answer, CmdShowMessageBox.MessageBoxButton defaultButton)
        {
            return OpenMessageBox(message, type, answer);
        }

        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, string title, object icon,
            EventDelegate answer, CmdShowMessageBox.MessageBoxButton defaultButton)
        {
            return OpenMessageBox(message, type, title, icon, 0, 0, true, answer, defaultButton);
        }

        /// <summary>A message box with a title.</summary>
        public Result OpenMessageBox(string title, string message)
        {
            return OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Ok, title);
        }

        /// <summary>A message box with a title, shown by a page.</summary>
        public static Result OpenMessageBox(string title, string message, Controls.Page page)
        {
            if (page != null)
                page.AddCommand(new CmdShowMessageBox(title + ": " + message, CmdShowMessageBox.MessageBoxType.Ok));
            return Result.Success;
        }

        /// <summary>A message box with the buttons given (Yes and No, or OK and Cancel) whose answer goes to the delegate's method.</summary>
        public Result OpenMessageBox(string message, EventDelegate answer, CmdShowMessageBox.MessageBoxButton buttons)
        {
            CmdShowMessageBox.MessageBoxType type = (buttons & CmdShowMessageBox.MessageBoxButton.Yes) != 0
                ? CmdShowMessageBox.MessageBoxType.YesNo : CmdShowMessageBox.MessageBoxType.OkCancel;
            return OpenMessageBox(message, type, answer);
        }

        /// <summary>A Yes/No question (the text of a string ID, or the question itself) whose answer goes to the delegate's method.</summary>
        public Result OpenQuestionBox(string question, EventDelegate answer)
        {
            return OpenMessageBox(LocalStrings.Load(question), CmdShowMessageBox.MessageBoxType.YesNo, answer);
        }

        /// <summary>Shows the text of a message ID (from the strings) on this applet's page.</summary>
        public Result DisplayMessage(string messageID, params object[] args)
        {
            string text = LocalStrings.Load(messageID, args);
            if (Page != null)
                Page.ShowMessage(text);
            else
                AddCommand(new CmdShowMessageBox(text, CmdShowMessageBox.MessageBoxType.Ok));
            return Result.Success;
        }

        #endregion

        #region View changes

        /// <summary>Shows or hides a control of the view, now or when the view next shows.</summary>
        public Result ShowControl(string id, bool show)
        {
            System.Web.UI.Control control = FindControl(id);
            if (control != null)
                control.Visible = show;
            else
                PendingVisibility[ResolveControlID(id)] = show;
            return Result.Success;
        }

        internal Dictionary<string, bool> PendingVisibility
        {
            get
            {
                Dictionary<string, bool> values = GetStateValue("Welririx.PendingVisibility") as Dictionary<string, bool>;
                if (values == null)
                    SaveStateValue("Welririx.PendingVisibility", values = new Dictionary<string, bool>());
                return values;
            }
        }

        /// <summary>Loads a user control into a container of the view (by ID or client ID); the
        /// container keeps it on the requests that follow.</summary>
        public Result SwapView(string containerID, string url)
        {
            Swaps[containerID] = url;
            if (Page == null)
                return Result.Success;
            string clientID = Page.LoadSwap(containerID, url);
            if (clientID == null)
                return Result.Success;
            string outer = m_LoadedView;
            m_LoadedView = clientID;
            try { return InitialLoad(clientID); }
            finally { m_LoadedView = outer; }
        }

        internal Dictionary<string, string> Swaps
        {
            get
            {
                Dictionary<string, string> swaps = GetStateValue("Welririx.Swaps") as Dictionary<string, string>;
                if (swaps == null)
                    SaveStateValue("Welririx.Swaps", swaps = new Dictionary<string, string>());
                return swaps;
            }
        }

        /// <summary>Fills a page of a tab pane with a user control and makes it the current page.</summary>
        public Result FillTab(string tabPaneID, string tabPageID, string url)
        {
            Result result = SwapView(tabPageID, url);
            TabPane pane = FindControl(tabPaneID) as TabPane;
            if (pane != null)
                pane.Current = pane.Pages.FirstOrDefault(p => p.ID == tabPageID);
            return result;
        }

        public Result FillTab(string tabPaneID, CmdFillTab fill)
        {
            Result result = FillTab(tabPaneID, fill.TabPageID, fill.Url);
            fill.Content = FindControl(fill.TabPageID);
            return result;
        }

        /// <summary>The fields that the agency added to this applet's page, and the control that holds them.</summary>
        protected Result GetAgencyPageExtension(out AgencyPageExtensionColl extensions, out string tabControl)
        {
            extensions = new AgencyPageExtensionColl { Page = PageUrl, UserInfo = CurrentUser };
            tabControl = NullDefault.StringDefault;
            Result result = extensions.Load();
            if (extensions.Count > 0)
                tabControl = extensions[0].TabControl;
            return result;
        }

        /// <summary>Puts a box bound to each added field, with its caption, into the control.</summary>
        protected Result AddPageExtensionCollection(string tabControl, AgencyPageExtensionColl extensions)
        {
            System.Web.UI.Control parent = FindControl(tabControl);
            if (parent == null)
                return new Result(this, 0, ResultSeverity.Error, tabControl + " not found on the page");
            int index = 0;
            foreach (AgencyPageExtension extension in extensions)
                parent.Controls.Add(new EditBox { ID = "ebExtension" + index++, Bind = extension.Bind, LabelText = extension.Caption });
            return Result.Success;
        }

        /// <summary>Makes every input of a part of the view read-only.</summary>
        public void DisableAllControls(System.Web.UI.Control part)
        {
            CmdFillTab fill = part as CmdFillTab;
            System.Web.UI.Control root = fill != null ? fill.Content : part;
            if (root == null)
                return;
            foreach (System.Web.UI.WebControls.WebControl input in Descendants(root).OfType<System.Web.UI.WebControls.WebControl>())
                if (input is IValueControl || input is System.Web.UI.WebControls.Button)
                    input.Enabled = false;
        }

        private static IEnumerable<System.Web.UI.Control> Descendants(System.Web.UI.Control parent)
        {
            foreach (System.Web.UI.Control child in parent.Controls)
            {
                yield return child;
                foreach (System.Web.UI.Control inner in Descendants(child))
                    yield return inner;
            }
        }

        /// <summary>Lets the browser complete the entries of the edit boxes of an area.</summary>
        public void InitiateAutoCompleteSetup(System.Web.UI.Control area)
        {
            foreach (EditBox box in Descendants(area).OfType<EditBox>())
                box.Attributes["autocomplete"] = "on";
        }

        /// <summary>The title of the view's window.</summary>
        public Result SetViewTabTitle(string title)
        {
            SaveStateValue("Welririx.Title", title);
            return Result.Success;
        }

        internal string ViewTitle
        {
            get { return (string)GetStateValue("Welririx.Title"); }
        }

        /// <summary>Closes this applet's window without answering its parent.</summary>
        public Result CloseWindow()
        {
            if (InModalView)
                return CloseModalView(true);
            AddCommandToCurrentPage(new CmdCloseWindow());
            Leave();
            return Result.Success;
        }

        /// <summary>Whether every required edit box of the view holds a value; the first that
        /// does not is named in a message.</summary>
        public bool ValidatePageControls()
        {
            if (Page == null)
                return true;
            EditBox empty = Page.ViewControls().OfType<EditBox>().FirstOrDefault(e => e.Required && e.Visible && e.Text.Trim().Length == 0);
            if (empty != null)
                Page.ShowMessage(LocalStrings.Load("RequiredField", empty.LabelText ?? empty.ID));
            return empty == null;
        }

        /// <summary>Whether the views of the open child applets hold every required value.</summary>
        public Result ValidateChildApplets()
        {
            Result result = Result.Success;
            foreach (VisualApplet child in AppletManager.Children(AppletID).Select(AppletManager.Get).Where(a => a != null))
                if (!child.ValidatePageControls())
                    result += new Result(this, 0, ResultSeverity.Warning, null);
            return result;
        }

        /// <summary>Calls a rule of the applet of an id, as that applet's page would; an applet that
        /// is not open (not in this program) gives a warning that it is not available.</summary>
        public static Result CallEventProc(string appletID, string moniker, string method, object data, object args, Controls.Page page, object source = null, int flags = 0)
        {
            VisualApplet applet = AppletManager.Get(appletID);
            return applet != null ? applet.InvokeRule(method, new[] { data })
                : new Result(null, 0, ResultSeverity.Warning, LocalStrings.Load("AppletNotAvailable", moniker));
        }

        /// <summary>The child applets that this applet hosts in its view.</summary>
        public IEnumerable<VisualDelegate> ChildDelegates
        {
            get
            {
                return AppletManager.Children(AppletID).Select(AppletManager.Get).Where(a => a != null)
                    .Select(a => new VisualDelegate(a.AppletID, a.Moniker, (string)a.GetStateValue(VisualDelegate.BindState)));
            }
        }

        /// <summary>The hosted child applet of a moniker; one with no applet id when this applet hosts none.</summary>
        public VisualDelegate FindChild(string moniker)
        {
            return ChildDelegates.FirstOrDefault(d => d.Moniker == moniker) ?? new VisualDelegate(null, moniker, null);
        }

        /// <summary>A property of a hosted child applet (its main component's, such as PrimaryKey); NullDefault when the child is not open.</summary>
        public object GetDelegateProperty(VisualDelegate child, string property)
        {
            VisualApplet applet = AppletManager.Get(child.AppletID);
            IComponent component = applet != null ? applet.CompList.GetByID(child.Bind) : null;
            return component != null ? component.GetProperty(property) : (object)NullDefault.IntDefault;
        }

        /// <summary>Sets a property of a component of CompList by a bind "CompID.Property"; a component
        /// property takes the value as its key. A missing bind sets nothing.</summary>
        public Result SetComponentProperty(string bind, object value)
        {
            if (string.IsNullOrEmpty(bind))
                return Result.Success;
            string[] parts = bind.Split(new[] { '.' }, 2);
            IComponent component = CompList.GetByID(parts[0]);
            System.Reflection.PropertyInfo property = component != null ? component.GetType().GetProperty(parts[1]) : null;
            if (property == null)
                return new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, "No " + bind);
            object current = property.GetValue(component);
            if (current is IComponent && !(value is IComponent))
                ((IComponent)current).PrimaryKey = Converter.CastToInt(value);
            else
                property.SetValue(component, value);
            return Result.Success;
        }

        /// <summary>The open child applet of a moniker, if this applet has one.</summary>
        public Result GetChildApplet(string moniker, out VisualApplet applet)
        {
            applet = AppletManager.Children(AppletID).Select(AppletManager.Get).FirstOrDefault(a => a != null && a.Moniker == moniker);
            return Result.Success;
        }

        /// <summary>Keys at or below this are no entity's key.</summary>
        public const int MinimumEntityKeyValue = 0;

        public const string BillInfoViewerAppletMoniker = "Welririx.Billing.BillInfoViewerApplet";
        public const string ManageBillTypeAppletMoniker = "Welririx.Billing.ManageBillTypeApplet";

        #endregion
    }
}
