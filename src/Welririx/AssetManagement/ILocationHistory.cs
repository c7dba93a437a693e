using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>An asset that stood, or stands, at an address.</summary>
    public interface ILocationHistory : IComponent
    {
        IAsset Asset { get; }
    }
}
