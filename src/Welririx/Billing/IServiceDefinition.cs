using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The definition of a service that accounts can have.</summary>
    public interface IServiceDefinition : IComponent
    {
        string Service { get; set; }
    }
}
