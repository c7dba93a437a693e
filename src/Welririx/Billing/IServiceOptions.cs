using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>How a service is billed: its definition, the asset it bills from and whether its consumption is graphed.</summary>
    public interface IServiceOptions : IComponent
    {
        IServiceDefinition ServiceDefinition { get; }

        ServiceDefinitionAssetType AssetType { get; }

        bool IsGraphable { get; }
    }
}
