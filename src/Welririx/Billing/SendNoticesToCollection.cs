using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Those who are sent copies of an account's notices.</summary>
    public class SendNoticesToCollection : BusinessCollection<SendNoticesTo, ISendNoticesTo>, ISendNoticesToCollection
    {
    }
}
