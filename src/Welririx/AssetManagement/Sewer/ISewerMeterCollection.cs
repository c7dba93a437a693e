using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Sewer
{
    /// <summary>A list of sewer meters.</summary>
    public interface ISewerMeterCollection : IComponentCollection, IEnumerable<ISewerMeter>
    {
    }
}
