using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>How a service is billed: its definition, the asset it bills from and whether its consumption is graphed.</summary>
    public class ServiceOptions : BusinessComponent, IServiceOptions
    {
        public IServiceDefinition ServiceDefinition { get { return Ref<ServiceDefinition>(); } set { SetRef(value); } }

        public ServiceDefinitionAssetType AssetType { get { return EnumColumn.Parse<ServiceDefinitionAssetType>(Get<string>()); } set { Set(value.ToString()); } }

        public bool IsGraphable { get { return Get<bool>(); } set { Set(value); } }
    }
}
