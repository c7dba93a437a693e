using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The trade waste information of an account, all of it.</summary>
    public interface IAccountTradeWasteCollection : IComponentCollection, IEnumerable<IAccountTradeWaste>
    {
        /// <summary>The account whose rows Load reads.</summary>
        int Account { get; set; }
    }
}
