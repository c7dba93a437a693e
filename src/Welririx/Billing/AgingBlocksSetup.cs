using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of the aging blocks; its key is AgingBlocksKey.</summary>
    public class AgingBlocksSetup : BusinessComponent, IAgingBlocksSetup
    {
        public int AgingBlocksKey { get { return PrimaryKey; } set { PrimaryKey = value; } }
    }
}
