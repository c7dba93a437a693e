using System.Xml.Linq;
using Welririx.Core.ConfigurationNew.Derived.Core;

namespace Welririx.Core.ConfigurationNew.Derived.Welririx8
{
    /// <summary>The configuration of the product suite as a whole (App_Data/Welririx8.config).</summary>
    public class Welririx8Config
    {
        public ConfigElement Config { get; private set; }

        public Welririx8Config(XElement root)
        {
            Config = new ConfigElement(root);
        }
    }
}
