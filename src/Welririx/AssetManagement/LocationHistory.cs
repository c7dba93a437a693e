using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>An asset that stood, or stands, at an address.</summary>
    public class LocationHistory : BusinessComponent, ILocationHistory
    {
        public IAsset Asset { get { return Ref<Asset>(); } }
    }
}
