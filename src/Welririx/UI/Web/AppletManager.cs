using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Welririx.Core;

namespace Welririx.UI.Web
{
    /// <summary>
    /// Creates applets by their moniker (their full type name) and keeps each applet's record
    /// in the ASP.NET session under its id: its moniker, its state values and its parent.
    /// An applet object lives for one request; the next request makes it anew from its record.
    /// </summary>
    internal static class AppletManager
    {
        private const string m_SessionPrefix = "Welririx.Applet.";

        internal class Record
        {
            public string Moniker;
            public string ParentID;
            public string CloseMethod;
            public string CloseSourceID;
            public readonly Dictionary<string, object> State = new Dictionary<string, object>();
        }

        private static HttpSessionState Session
        {
            get { return HttpContext.Current.Session; }
        }

        /// <summary>The applet type of a moniker, or null when no such applet is in this program.</summary>
        public static Type FindType(string moniker)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(moniker, false))
                .FirstOrDefault(t => t != null && typeof(VisualApplet).IsAssignableFrom(t));
        }

        /// <summary>Creates a new applet and its record.</summary>
        public static VisualApplet Create(string moniker, VisualApplet parent)
        {
            Type type = FindType(moniker);
            if (type == null)
                return null;
            Record record = new Record { Moniker = moniker, ParentID = parent != null ? parent.AppletID : null };
            string id = Guid.NewGuid().ToString("N");
            Session[m_SessionPrefix + id] = record;
            VisualApplet applet = Make(type, id, record);
            applet.RunSetDefaults().Assert("Default values of " + moniker);
            return applet;
        }

        /// <summary>The applet of an id, made anew from its record; null when the session has none.</summary>
        public static VisualApplet Get(string id)
        {
            if (string.IsNullOrEmpty(id) || HttpContext.Current == null)
                return null;
            Record record = Session[m_SessionPrefix + id] as Record;
            if (record == null)
                return null;
            VisualApplet current = CurrentPageApplet;
            if (current != null && current.AppletID == id)
                return current;
            return Make(FindType(record.Moniker), id, record);
        }

        public static void Remove(string id)
        {
            Session.Remove(m_SessionPrefix + id);
        }

        /// <summary>The ids of the applets whose parent is the given applet.</summary>
        public static IEnumerable<string> Children(string parentID)
        {
            foreach (string key in Session.Keys.Cast<string>().ToList())
            {
                Record record = Session[key] as Record;
                if (key.StartsWith(m_SessionPrefix) && record != null && record.ParentID == parentID)
                    yield return key.Substring(m_SessionPrefix.Length);
            }
        }

        private static VisualApplet CurrentPageApplet
        {
            get
            {
                Controls.Page page = HttpContext.Current.Handler as Controls.Page;
                return page != null ? page.Applet : null;
            }
        }

        /// <summary>The applet object of an id for the current request: one object per applet and request.</summary>
        private static VisualApplet Make(Type type, string id, Record record)
        {
            VisualApplet applet = HttpContext.Current.Items[m_SessionPrefix + id] as VisualApplet;
            if (applet != null)
                return applet;
            applet = (VisualApplet)Activator.CreateInstance(type);
            applet.Attach(id, record);
            HttpContext.Current.Items[m_SessionPrefix + id] = applet;
            return applet;
        }
    }
}
