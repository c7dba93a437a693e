/*
 * Declares an account's contact list with positional access and an Account key. Its two
 * responsible-party reads take the account key as an argument and hand their results back through
 * ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The contacts of an account.</summary>
    public interface IAccountContactCollection : IComponentCollection, IEnumerable<IAccountContact>
    {
        IAccountContact this[int index] { get; }

        int Account { get; set; }

        Result GetLatestResponsiblePartyEffectiveDate(int accountKey, ref DateTime effectiveDate);

        Result GetResponsiblePartyData(int accountKey, DateTime effectiveDate, bool withFirstName, bool withMiddleName, bool withLastName, ref DataTable responsibleParties);
    }
}
