using System;
using System.Collections.Concurrent;
using System.IO;
using System.Web;
using System.Xml.Linq;

namespace Welririx.Core
{
    /// <summary>
    /// The configuration of each product family, read from App_Data/&lt;Family&gt;.config in the
    /// site into the type Welririx.Core.ConfigurationNew.Derived.&lt;Family&gt;.&lt;Family&gt;Config.
    /// </summary>
    public class ConfigContext
    {
        private readonly ConcurrentDictionary<string, object> m_Configs = new ConcurrentDictionary<string, object>();

        public object GetConfig(string family)
        {
            return m_Configs.GetOrAdd(family, f =>
            {
                Type type = GetType().Assembly.GetType("Welririx.Core.ConfigurationNew.Derived." + f + "." + f + "Config", true);
                XElement root = XElement.Load(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", f + ".config"));
                return Activator.CreateInstance(type, root);
            });
        }
    }
}
