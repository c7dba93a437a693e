using System.Linq;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A service address, with the codes that place it.</summary>
    public class Address : BusinessComponent, IAddress
    {
        public int AddressKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string Street { get { return Get<string>(); } }

        public CodeValue PropertyUse { get { return Code("PropertyUse"); } }

        public CodeValue TownshipCode { get { return Code("TownshipCode"); } }

        public CodeValue InOutServiceArea { get { return Code("InOutServiceArea"); } }

        /// <summary>How many owner accounts the address can hold at once.</summary>
        public int MaxOwners { get { return Get<int>(); } }

        /// <summary>How many tenant accounts the address can hold at once.</summary>
        public int MaxTenants { get { return Get<int>(); } }

        /// <summary>The compact one-line form: street and city; nothing for no address.</summary>
        public override string ToString()
        {
            return string.Join(", ", new[] { Street, Get<string>("City") }.Where(s => !string.IsNullOrEmpty(s)));
        }

        private CodeValue Code(string column)
        {
            return new CodeValue(column, () => Get<string>(column), v => Set(v, column));
        }
    }
}
