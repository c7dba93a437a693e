using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An account's debt placed with collections.</summary>
    public class Collections : BusinessComponent, ICollections
    {
        public int CollectionsKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }

        /// <summary>How the collections were resolved; no code while they stand.</summary>
        public CodeValue Resolution { get { return new CodeValue("CollectionsResolution", () => Get<string>("Resolution"), v => Set(v, "Resolution")); } }
    }
}
