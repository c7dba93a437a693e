using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A bill message text, found by its code.</summary>
    public interface IMessages : IComponent
    {
        int MessagesKey { get; set; }

        string Code { get; set; }

        string Text { get; set; }
    }
}
