using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
    /// <summary>Shows the address that its Bind names (such as "Account.Address.Street"); as a search
    /// field it matches the addresses that contain it.</summary>
    public class AddressControl : System.Web.UI.WebControls.WebControl, ISearchField
    {
        public AddressControl() : base(HtmlTextWriterTag.Div) { }

        public string Bind { get; set; }

        public object Value
        {
            get { return ViewState["Value"]; }
            set { ViewState["Value"] = value; }
        }

        public DBOperativeCollection GetOperatives(string family)
        {
            DBOperativeCollection ops = new DBOperativeCollection();
            string text = Converter.CastToString(Value).Trim();
            if (text.Length > 0)
                ops.Add(new IDOperativeByCommonID(family, Bind, ComparisonOperator.Contains, text));
            return ops;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Converter.CastToString(Value)));
        }
    }
}
