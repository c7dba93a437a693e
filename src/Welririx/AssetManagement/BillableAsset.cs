namespace Welririx.AssetManagement
{
    /// <summary>The assets a service bills from, with the values of ServiceDefinitionAssetType.</summary>
    public enum BillableAsset
    {
        WATER = 1,
        SEWER = 2,
        STORM = 3
    }
}
