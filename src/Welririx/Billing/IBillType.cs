using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of bill (water, sewer, ...).</summary>
    public interface IBillType : IComponent
    {
        int BillTypeKey { get; set; }

        string BillType { get; set; }
    }
}
