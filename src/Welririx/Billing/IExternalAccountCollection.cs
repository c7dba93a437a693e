using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The external accounts of an account.</summary>
    public interface IExternalAccountCollection : IComponentCollection, IEnumerable<IExternalAccount>
    {
    }
}
