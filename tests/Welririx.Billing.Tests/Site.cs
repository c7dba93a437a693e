using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;

namespace Welririx.Billing.Tests
{
    /// <summary>
    /// A browser on the running site (WELRIRIX_URL, else http://127.0.0.1:8080/): it keeps the
    /// session cookie, posts forms back with their hidden fields, and reads what a page shows.
    /// </summary>
    public class Site : IDisposable
    {
        public static readonly Uri Base = new Uri(Environment.GetEnvironmentVariable("WELRIRIX_URL") ?? "http://127.0.0.1:8080/");
        private readonly HttpClient m_Client;
        private readonly bool m_Shared;

        public Site()
        {
            m_Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Base };
        }

        private Site(HttpClient client)
        {
            m_Client = client;
            m_Shared = true;
        }

        /// <summary>The window that the page's response opens, as a browser of its own on the same session.</summary>
        public Site Window()
        {
            Match open = Regex.Match(Html, "window\\.open\\('([^']+)'");
            if (!open.Success)
                throw new InvalidOperationException("No window opened on " + Url + "\n" + Messages);
            return new Site(m_Client).Get(open.Groups[1].Value);
        }

        public string Url { get; private set; }
        public string Html { get; private set; }

        /// <summary>Opens a page of the site.</summary>
        public Site Get(string path)
        {
            HttpResponseMessage response = m_Client.GetAsync(path).Result;
            Html = response.Content.ReadAsStringAsync().Result;
            Url = response.RequestMessage.RequestUri.ToString();
            Check(response);
            return this;
        }

        /// <summary>Posts the page's form back with the given fields, named by the end of their names.</summary>
        public Site Post(string eventTarget = "", string eventArgument = "", params string[] fieldsAndValues)
        {
            var form = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
            form["__EVENTTARGET"] = eventTarget.Length == 0 || eventTarget == "wxrule" ? eventTarget : Name(eventTarget);
            form["__EVENTARGUMENT"] = eventArgument;
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                form[Name(fieldsAndValues[i])] = fieldsAndValues[i + 1];
            HttpResponseMessage response = m_Client.PostAsync(Url, new FormUrlEncodedContent(form)).Result;
            Html = response.Content.ReadAsStringAsync().Result;
            Url = response.RequestMessage.RequestUri.ToString();
            Check(response);
            return this;
        }

        /// <summary>Searches Lookup Account (the start page) by the field and opens the viewer on the first account it finds.</summary>
        public Site OpenViewer(string field, string value)
        {
            return Get("/").Click("btSearch", field, value).Post("grdSearch", "zoom:0:gcAccountNo").OpenWindow();
        }

        /// <summary>Goes to the window that the page's response opens (window.open).</summary>
        public Site OpenWindow()
        {
            Match open = Regex.Match(Html, "window\\.open\\('([^']+)'");
            if (!open.Success)
                throw new InvalidOperationException("No window opened on " + Url + "\n" + Messages);
            return Get(open.Groups[1].Value);
        }

        /// <summary>Goes back to a window seen before, by its address and page: the window that opened a
        /// popup stays open beside it.</summary>
        public Site Back(string url, string html)
        {
            Url = url;
            Html = html;
            return this;
        }

        /// <summary>Runs an applet rule as the page's script does (a tab, a menu command, a message box's answer).</summary>
        public Site Rule(string rule, string argument = "", string source = "")
        {
            return Post("wxrule", rule + "|" + argument + "|" + source);
        }

        /// <summary>Clicks a button.</summary>
        public Site Click(string button, params string[] fieldsAndValues)
        {
            return Post("", "", fieldsAndValues.Concat(new[] { button, "x" }).ToArray());
        }

        private void Check(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
                throw new InvalidOperationException(response.StatusCode + " " + Url + "\n" + Html);
        }

        /// <summary>The full name of the form field or postback target whose name is id or ends with $id.</summary>
        public string Name(string id)
        {
            Match match = Regex.Match(Html, "(?:name=\"|__doPostBack\\(')((?:[^\"']*\\$)?" + Regex.Escape(id) + ")[\"']");
            if (!match.Success)
                throw new InvalidOperationException("No field " + id + " on " + Url);
            return match.Groups[1].Value;
        }

        /// <summary>The value of the text box whose name is id or ends with $id.</summary>
        public string Value(string id)
        {
            string input = Regex.Match(Html, "<input[^>]*name=\"(?:[^\"]*\\$)?" + Regex.Escape(id) + "\"[^>]*>").Value;
            return HttpUtility.HtmlDecode(Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>The rows of a grid (its cells' text, without the selection column).</summary>
        public List<string[]> Rows(string grid)
        {
            Match table = Regex.Match(Html, "<table id=\"[^\"]*" + Regex.Escape(grid) + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
            return Regex.Matches(table.Groups[1].Value, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
                .Select(r => Regex.Matches(r.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => HttpUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", ""))).ToArray())
                .ToList();
        }

        /// <summary>The messages the page shows.</summary>
        public string Messages
        {
            get { return HttpUtility.HtmlDecode(Regex.Match(Html, "<div class=\"wx-messages\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value); }
        }

        public void Dispose()
        {
            if (!m_Shared)
                m_Client.Dispose();
        }
    }
}
