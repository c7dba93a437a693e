using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A line of a bill or of an account's charges, with the transactions posted to it.</summary>
    public interface ILineItem : IComponent
    {
        long LineItemKey { get; set; }

        IBill Bill { get; }

        ILineItemSetup LineItemSetup { get; }

        IAccountTransactionCollection AccountTransactions { get; }

        IDepositTransactionCollection DepositTransactions { get; }
    }
}
