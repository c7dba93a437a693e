using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The titles of the eight numeric and eight character consumption values of accounts;
    /// a value whose title is empty is not shown.</summary>
    public interface IConsumptionValueTitleSetup : IComponent
    {
        string NumericField1Title { get; }
        string NumericField2Title { get; }
        string NumericField3Title { get; }
        string NumericField4Title { get; }
        string NumericField5Title { get; }
        string NumericField6Title { get; }
        string NumericField7Title { get; }
        string NumericField8Title { get; }
        string CharacterField1Title { get; }
        string CharacterField2Title { get; }
        string CharacterField3Title { get; }
        string CharacterField4Title { get; }
        string CharacterField5Title { get; }
        string CharacterField6Title { get; }
        string CharacterField7Title { get; }
        string CharacterField8Title { get; }

        /// <summary>Takes the key and titles of another setup.</summary>
        void CopyFrom(IConsumptionValueTitleSetup source);
    }
}
