using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Those who are sent copies of an account's bills.</summary>
    public interface ISendCopiesToCollection : IComponentCollection, IEnumerable<ISendCopiesTo>
    {
    }
}
