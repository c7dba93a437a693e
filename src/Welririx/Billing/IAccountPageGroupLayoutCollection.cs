using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The groups of the account page in their order: the default layout or a user's own.</summary>
    public interface IAccountPageGroupLayoutCollection : IComponentCollection, IEnumerable<IAccountPageGroupLayout>
    {
        Result LoadDefault();

        Result LoadByCurrentUser();
    }
}
