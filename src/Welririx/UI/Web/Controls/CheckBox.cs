using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A check box; as a search field a checked box matches "Y", or with the operator
    /// NotEquals any value, such as a row of a bound collection ("Account.PaymentArrangements").</summary>
    public class CheckBox : System.Web.UI.WebControls.CheckBox, ISearchField
    {
        public string Bind { get; set; }
        public ComparisonOperator Operator { get; set; }

        public object Value
        {
            get { return Checked; }
            set { Checked = value is bool ? (bool)value : "Y".Equals(value); }
        }

        public DBOperativeCollection GetOperatives(string family)
        {
            DBOperativeCollection ops = new DBOperativeCollection();
            if (Checked)
                ops.Add(new IDOperativeByCommonID(family, Bind, Operator, Operator == ComparisonOperator.NotEquals ? null : "Y"));
            return ops;
        }
    }
}
