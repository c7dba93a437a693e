using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The code of a kind of dispute.</summary>
    public class DisputeCode : BusinessComponent, IDisputeCode
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }

        public override string ToString()
        {
            return Code;
        }
    }
}
