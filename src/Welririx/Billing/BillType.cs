/*
 * Exposes one bill type's key, its BillType name column, a bill image formula reference and a
 * correspondence setup key.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of bill; its name is the column BillType.</summary>
    public class BillType : BusinessComponent, IBillType
    {
        public int BillTypeKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        string IBillType.BillType { get { return Get<string>("BillType"); } set { Set(value, "BillType"); } }

        public IFormula ViewBillImageFormula { get { return Ref<Formula>(); } }

        public object CorrespondenceProcessSetup
        {
            // When the stored key is the null default, this returns null so callers see no setup;
            // any other key is returned boxed as an int.
            get { int key = Get<int>(); return key == NullDefault.IntDefault ? null : (object)key; }
        }
    }
}
