using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Those who are sent copies of an account's bills.</summary>
    public class SendCopiesToCollection : BusinessCollection<SendCopiesTo, ISendCopiesTo>, ISendCopiesToCollection
    {
    }
}
