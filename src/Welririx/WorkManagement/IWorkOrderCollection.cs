using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.WorkManagement
{
    /// <summary>A list of work orders.</summary>
    public interface IWorkOrderCollection : IComponentCollection, IEnumerable<IWorkOrder>
    {
        /// <summary>Loads the work orders at the address or for the account that are not completed.</summary>
        Result GetUncompletedWOs(int addressKey, int accountKey);

        /// <summary>Loads the completed work orders at the address or for the account, latest first:
        /// those completed in the last days when byDays is set, at most maxRecords of them.</summary>
        Result GetCompletedWOs(int addressKey, int accountKey, bool byDays, int days, int maxRecords);
    }
}
