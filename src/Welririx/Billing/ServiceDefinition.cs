using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The definition of a service that accounts can have.</summary>
    public class ServiceDefinition : BusinessComponent, IServiceDefinition
    {
        public string Service { get { return Get<string>(); } set { Set(value); } }
    }
}
