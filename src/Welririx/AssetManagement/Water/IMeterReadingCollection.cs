using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A list of meter readings.</summary>
    public interface IMeterReadingCollection : IComponentCollection, IEnumerable<IMeterReading>
    {
        void Add(IMeterReading item);

        /// <summary>Makes this list hold the readings of another.</summary>
        void CopyFrom(IMeterReadingCollection source);
    }
}
