namespace Welririx.Billing
{
    /// <summary>Those who are sent copies of an account's notices.</summary>
    public class SendNoticesToCollection : ReloadableCollection<SendNoticesTo, ISendNoticesTo>, ISendNoticesToCollection
    {
    }
}
