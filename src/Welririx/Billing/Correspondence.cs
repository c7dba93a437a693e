using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A piece of correspondence, found by its key.</summary>
    public class Correspondence : BusinessComponent, ICorrespondence
    {
        public int CorrespondenceKey { get { return PrimaryKey; } }
    }
}
