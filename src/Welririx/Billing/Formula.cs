using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A formula: the key of the event handler that runs it.</summary>
    public class Formula : BusinessComponent, IFormula
    {
        public int HandlerKey { get { return Get<int>(); } }
    }
}
