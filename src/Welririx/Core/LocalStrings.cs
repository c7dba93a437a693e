using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace Welririx.Core
{
    /// <summary>
    /// The program's strings, read from App_Data/Strings.txt in the site: one "Key=Text" a line,
    /// the text a format whose {0}, {1}, ... take the caller's arguments.
    /// </summary>
    public static class LocalStrings
    {
        private static Dictionary<string, string> s_Strings;

        private static Dictionary<string, string> Strings
        {
            get
            {
                if (s_Strings == null)
                {
                    Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string line in File.ReadAllLines(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Strings.txt")))
                    {
                        int split = line.IndexOf('=');
                        if (split > 0 && !line.StartsWith("#"))
                            strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                    }
                    s_Strings = strings;
                }
                return s_Strings;
            }
        }

        public static string LoadLocalString(string key, object owner)
        {
            return Load(key);
        }

        /// <summary>The text of a key with the arguments put in; the key itself when it has no text.</summary>
        public static string Load(string key, params object[] args)
        {
            string text;
            if (!Strings.TryGetValue(key, out text))
                return key;
            return args != null && args.Length > 0 ? string.Format(text, args) : text;
        }
    }
}
