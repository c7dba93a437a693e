using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>An asset that stands at a location, such as a meter or a hydrant.</summary>
    public class Asset : BusinessComponent, IAsset
    {
        public int AssetKey { get { return PrimaryKey; } }
    }
}
