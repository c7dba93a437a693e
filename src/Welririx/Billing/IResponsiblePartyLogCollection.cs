using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The identities that have been responsible parties of an account.</summary>
    public interface IResponsiblePartyLogCollection : IComponentCollection, IEnumerable<IResponsiblePartyLog>
    {
        Result GetResponsiblePartiesLogForAccount(int accountKey);
    }
}
