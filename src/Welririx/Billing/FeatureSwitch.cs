using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A feature of billing, switched on or off.</summary>
    public class FeatureSwitch : BusinessComponent, IFeatureSwitch
    {
        public string Name { get { return Get<string>(); } set { Set(value); } }

        public bool IsActivated { get { return Get<bool>(); } set { Set(value); } }
    }
}
