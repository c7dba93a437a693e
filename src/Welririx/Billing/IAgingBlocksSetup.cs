using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of the aging blocks that balances are split into.</summary>
    public interface IAgingBlocksSetup : IComponent
    {
        int AgingBlocksKey { get; set; }
    }
}
