using Welririx.Core.Business;

namespace Welririx.AssetManagement.Sewer
{
    /// <summary>A list of sewer meters.</summary>
    public class SewerMeterCollection : BusinessCollection<SewerMeter, ISewerMeter>, ISewerMeterCollection
    {
    }
}
