using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A parcel of land that accounts and addresses lie on.</summary>
    public class Parcel : BusinessComponent, IParcel
    {
        public int ParcelKey { get { return PrimaryKey; } set { PrimaryKey = value; } }
    }
}
