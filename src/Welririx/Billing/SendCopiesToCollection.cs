namespace Welririx.Billing
{
    /// <summary>Those who are sent copies of an account's bills.</summary>
    public class SendCopiesToCollection : ReloadableCollection<SendCopiesTo, ISendCopiesTo>, ISendCopiesToCollection
    {
    }
}
