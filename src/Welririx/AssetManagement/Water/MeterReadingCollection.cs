/*
 * Replaces this list's readings with another list's, added in the source's enumeration order.
 */
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A list of meter readings.</summary>
    public class MeterReadingCollection : BusinessCollection<MeterReading, IMeterReading>, IMeterReadingCollection
    {
        public void CopyFrom(IMeterReadingCollection source)
        {
            // Clearing first keeps earlier readings from staying alongside the copies.
            Clear();
            foreach (IMeterReading reading in source)
                Add(reading);
        }
    }
}
