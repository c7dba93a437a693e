using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A formula that a bill type names for an event (such as viewing a bill's image): the handler that runs it.</summary>
    public interface IFormula : IComponent
    {
        int HandlerKey { get; }
    }
}
