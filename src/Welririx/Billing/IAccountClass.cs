using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A class of accounts, and what accounts of the class may have.</summary>
    public interface IAccountClass : IComponent
    {
        string Code { get; set; }

        string Description { get; set; }

        bool AllowSuretyBond { get; set; }

        bool AllowTradeWaste { get; set; }
    }
}
