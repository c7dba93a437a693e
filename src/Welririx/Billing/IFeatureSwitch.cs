using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A feature of billing, switched on or off.</summary>
    public interface IFeatureSwitch : IComponent
    {
        string Name { get; }

        bool IsActivated { get; }
    }
}
