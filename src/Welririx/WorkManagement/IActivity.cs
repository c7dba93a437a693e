using Welririx.Core.Business;

namespace Welririx.WorkManagement
{
    /// <summary>The kind of work that a work order does, by its code.</summary>
    public interface IActivity : IComponent
    {
        string ActivityCode { get; }
    }
}
