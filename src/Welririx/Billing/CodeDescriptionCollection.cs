/*
 * Holds code descriptions. Kind and Code are load filters, and CodeValue sets both before it loads
 * the description of one code.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Code descriptions, filtered by kind and code.</summary>
    public class CodeDescriptionCollection : BusinessCollection<CodeDescription, CodeDescription>
    {
        public string Kind { get { return GetFilter<string>(); } set { SetFilter(value); } }

        public string Code { get { return GetFilter<string>(); } set { SetFilter(value); } }
    }
}
