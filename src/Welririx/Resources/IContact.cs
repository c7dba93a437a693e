using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>A contact: a person or organisation known by its identity.</summary>
    public interface IContact : IComponent
    {
        IContactIdentity Identity { get; set; }
    }
}
