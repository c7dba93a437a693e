using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A comments text kept apart from the component it belongs to.</summary>
    public interface IComments : IComponent
    {
        string Text { get; set; }
    }
}
