using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A lien put on an address or a parcel for an account's unpaid debt.</summary>
    public class Lien : BusinessComponent, ILien
    {
        public int LienKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }

        /// <summary>How the lien was resolved; no code while it stands.</summary>
        public CodeValue Resolution { get { return new CodeValue("LienResolution", () => Get<string>("Resolution"), v => Set(v, "Resolution")); } }
    }
}
