using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of bill; its name is the column BillType.</summary>
    public class BillType : BusinessComponent, IBillType
    {
        public int BillTypeKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        string IBillType.BillType { get { return Get<string>("BillType"); } set { Set(value, "BillType"); } }
    }
}
