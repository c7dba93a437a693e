namespace Welririx.AssetManagement
{
    /// <summary>Asset values shared by the kinds of asset.</summary>
    public static class BaseAsset
    {
        /// <summary>The asset type of a service that bills from no asset.</summary>
        public const int NOASSET = 0;
    }
}
