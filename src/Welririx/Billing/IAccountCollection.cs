using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A list of accounts, such as the result of an account search.</summary>
    public interface IAccountCollection : IComponentCollection, IEnumerable<IAccount>
    {
        IAccount this[int index] { get; }

        /// <summary>A filter: the accounts at the address of this key.</summary>
        int Address { get; set; }

        /// <summary>The most accounts a load keeps; 0 or less keeps all.</summary>

        Result Add(IAccount account);

        Result RemoveByKey(int accountKey);

        Result FindByKey(int accountKey, ref IComponent account, ref int index);

        Result CopyFrom(IAccountCollection source);
    }
}
