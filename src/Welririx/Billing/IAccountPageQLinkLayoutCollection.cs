using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The quick links of the account page in their order: the default layout or a user's own.</summary>
    public interface IAccountPageQLinkLayoutCollection : IComponentCollection, IEnumerable<IAccountPageQLinkLayout>
    {
        Result LoadDefault();

        Result LoadByCurrentUser();
    }
}
