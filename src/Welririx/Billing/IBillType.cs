using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of bill (water, sewer, ...).</summary>
    public interface IBillType : IComponent
    {
        int BillTypeKey { get; set; }

        string BillType { get; set; }

        IFormula ViewBillImageFormula { get; }

        /// <summary>The key of the correspondence process that prints bills of this type; null when there is none.</summary>
        object CorrespondenceProcessSetup { get; }
    }
}
