using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The documents attached to an account.</summary>
    public class AccountAttachmentCollection : BusinessCollection<AccountAttachment, IAccountAttachment>, IAccountAttachmentCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the attachments of the account set in Account.</summary>
        public Result LoadByID()
        {
            return Load();
        }
    }
}
