using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The consumption value title setups.</summary>
    public interface IConsumptionValueTitleSetupCollection : IComponentCollection, IEnumerable<IConsumptionValueTitleSetup>
    {
        IConsumptionValueTitleSetup this[int index] { get; }

        /// <summary>Loads the setups, the first one made first.</summary>
        Result GetConsumptionValueTitleSetup();
    }
}
