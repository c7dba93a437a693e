using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A list of accounts, such as the result of an account search.</summary>
    public class AccountCollection : BusinessCollection<Account, IAccount>, IAccountCollection
    {
        public int Address { get { return GetFilter<int>(); } set { SetFilter(value); } }

        public new Result Add(IAccount account)
        {
            base.Add(account);
            return Result.Success;
        }

        public Result RemoveByKey(int accountKey)
        {
            foreach (IAccount account in this.Where(a => a.AccountKey == accountKey).ToList())
                Remove(account);
            return Result.Success;
        }

        /// <summary>Finds the account of the key and its position in the list; NoDataFound when it is not there.</summary>
        public Result FindByKey(int accountKey, ref IComponent account, ref int index)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].AccountKey == accountKey)
                {
                    account = this[i];
                    index = i;
                    return Result.Success;
                }
            return new Result(this, Result.NoDataFound, ResultSeverity.Info, "Account " + accountKey + " is not in the list");
        }

        /// <summary>Makes this list hold the accounts of the source, in its order.</summary>
        public Result CopyFrom(IAccountCollection source)
        {
            Clear();
            foreach (IAccount account in source)
                base.Add(account);
            return Result.Success;
        }
    }
}
