using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The status changes of a payment arrangement.</summary>
    public class ArrangementStatusHistoryCollection : BusinessCollection<ArrangementStatusHistory, IArrangementStatusHistory>, IArrangementStatusHistoryCollection
    {
    }
}
