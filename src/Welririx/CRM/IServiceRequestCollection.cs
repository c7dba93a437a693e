using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CRM
{
    /// <summary>A list of service requests.</summary>
    public interface IServiceRequestCollection : IComponentCollection, IEnumerable<IServiceRequest>
    {
        /// <summary>Loads the account's requests that are not resolved yet.</summary>
        Result GetPendingServiceRequests(int accountKey);

        /// <summary>Loads the account's resolved requests, latest first: those resolved in the last
        /// days when byDays is set, at most maxRecords of them.</summary>
        Result GetCompletedServiceRequests(int accountKey, bool byDays, int days, int maxRecords);
    }
}
