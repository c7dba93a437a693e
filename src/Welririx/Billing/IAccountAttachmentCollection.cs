/*
 * Declares an account's attachment list; the account key is a settable property, and LoadByID
 * takes no arguments.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The documents attached to an account.</summary>
    public interface IAccountAttachmentCollection : IComponentCollection, IEnumerable<IAccountAttachment>
    {
        int Account { get; set; }

        Result LoadByID();
    }
}
