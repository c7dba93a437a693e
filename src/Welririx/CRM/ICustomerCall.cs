using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.CRM
{
    /// <summary>A call by a contact that a service request came from.</summary>
    public interface ICustomerCall : IComponent
    {
        bool IsPrimaryCaller { get; set; }

        IContact Contact { get; set; }
    }
}
