using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Those who are sent copies of an account's notices.</summary>
    public interface ISendNoticesToCollection : IComponentCollection, IEnumerable<ISendNoticesTo>
    {
    }
}
