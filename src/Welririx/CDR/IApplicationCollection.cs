using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR
{
    /// <summary>The applications of an account, handed out as a data set with one table per kind.</summary>
    public interface IApplicationCollection : IComponentCollection, IEnumerable<IApplication>
    {
        /// <summary>Loads the account's open applications into tables CDRBuilding, CDRPlanning, ...</summary>
        Result GetOpenApplicationsByAccount(int accountKey, ref DataSet records);

        /// <summary>Loads the account's closed applications into tables CDRBuilding, CDRPlanning, ...</summary>
        Result GetClosedApplicationsByAccount(int accountKey, ref DataSet records);
    }
}
