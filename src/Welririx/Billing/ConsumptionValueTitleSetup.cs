/*
 * Holds the sixteen consumption value titles of one setup row, eight numeric and eight character,
 * and copies them from another setup. The title properties have no setters. CopyFrom instead takes
 * the source's key and writes each title column by name, reading the source through the same Get
 * accessor.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The titles of the eight numeric and eight character consumption values of accounts;
    /// a value whose title is empty is not shown.</summary>
    public class ConsumptionValueTitleSetup : BusinessComponent, IConsumptionValueTitleSetup
    {
        public string NumericField1Title { get { return Get<string>(); } }
        public string NumericField2Title { get { return Get<string>(); } }
        public string NumericField3Title { get { return Get<string>(); } }
        public string NumericField4Title { get { return Get<string>(); } }
        public string NumericField5Title { get { return Get<string>(); } }
        public string NumericField6Title { get { return Get<string>(); } }
        public string NumericField7Title { get { return Get<string>(); } }
        public string NumericField8Title { get { return Get<string>(); } }
        public string CharacterField1Title { get { return Get<string>(); } }
        public string CharacterField2Title { get { return Get<string>(); } }
        public string CharacterField3Title { get { return Get<string>(); } }
        public string CharacterField4Title { get { return Get<string>(); } }
        public string CharacterField5Title { get { return Get<string>(); } }
        public string CharacterField6Title { get { return Get<string>(); } }
        public string CharacterField7Title { get { return Get<string>(); } }
        public string CharacterField8Title { get { return Get<string>(); } }

        public void CopyFrom(IConsumptionValueTitleSetup source)
        {
            // The cast requires the source to be this concrete class, because Get is called on it
            // directly; any other IConsumptionValueTitleSetup implementation throws
            // InvalidCastException.
            ConsumptionValueTitleSetup from = (ConsumptionValueTitleSetup)source;
            // Taking the source's key makes this instance stand for the same row as the source.
            PrimaryKey = from.PrimaryKey;
            // For i from 1 to 8 this builds names such as NumericField3Title and
            // CharacterField3Title. They must match the title properties' column names, or the
            // copied values land in columns nothing reads.
            for (int i = 1; i <= 8; i++)
            {
                string numeric = "NumericField" + i + "Title";
                string character = "CharacterField" + i + "Title";
                Set(from.Get<string>(numeric), numeric);
                Set(from.Get<string>(character), character);
            }
        }
    }
}
