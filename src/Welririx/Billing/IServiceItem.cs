using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An item that an account service bills, and how it is calculated.</summary>
    public interface IServiceItem : IComponent
    {
        IServiceItemCalcCollection ServiceItemCalcs { get; }
    }
}
