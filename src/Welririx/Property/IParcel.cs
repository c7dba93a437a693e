using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A parcel of land that accounts and addresses lie on.</summary>
    public interface IParcel : IComponent
    {
        int ParcelKey { get; set; }
    }
}
