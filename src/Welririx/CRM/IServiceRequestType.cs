using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CRM
{
    /// <summary>A kind of service request, found by its code.</summary>
    public interface IServiceRequestType : IComponent
    {
        /// <summary>The code of the type.</summary>
        string RequestType { get; set; }

        string RequestDescription { get; }

        /// <summary>Loads the type whose code is RequestType.</summary>
        Result LoadByID();
    }
}
