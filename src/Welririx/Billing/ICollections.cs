using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An account's debt placed with collections.</summary>
    public interface ICollections : IComponent
    {
        int CollectionsKey { get; set; }

        string Comments { get; }

        CodeValue Resolution { get; }
    }
}
