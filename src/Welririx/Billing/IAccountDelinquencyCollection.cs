/*
 * Declares an account's delinquencies with positional access and Add, and three loads for
 * delinquency, collection and lien records, each taking the account key as an argument.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Delinquencies of an account.</summary>
    public interface IAccountDelinquencyCollection : IComponentCollection, IEnumerable<IAccountDelinquency>
    {
        IAccountDelinquency this[int index] { get; }

        int Account { get; set; }

        void Add(IAccountDelinquency delinquency);

        Result LoadAccountDelinquencyByAccountKey(int accountKey);

        Result LoadAccountCollectionByAccountKey(int accountKey);

        Result LoadAccountLienByAccountKey(int accountKey);
    }
}
