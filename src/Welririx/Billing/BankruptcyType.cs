/*
 * Maps a bankruptcy type row, giving only its Code.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of bankruptcy.</summary>
    public class BankruptcyType : BusinessComponent, IBankruptcyType
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }
    }
}
