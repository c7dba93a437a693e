/*
 * Keeps a from-to pair of date strings in view state, renders them as two date inputs, reads them
 * back on postback, and turns them into search conditions. OnPreRender registers the control for
 * postback data, so LoadPostData runs on the next request and overwrites both strings from the
 * form. GetOperatives then parses whatever is stored.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A from-to date range; as a search field it matches dates from the first day
    /// through the whole of the last. Its value is a two-item array, either item possibly null.</summary>
    public class SearchRange : System.Web.UI.WebControls.WebControl, ISearchField, IPostBackDataHandler
    {
        public string Bind { get; set; }

        public object Value
        {
            // Builds a new array on each read, so changing its items does not change the control.
            get { return new[] { ViewState["From"] as string, ViewState["To"] as string }; }
            set
            {
                string[] range = value as string[];
                // A value that is not a string array clears both ends; an array shorter than two
                // items throws.
                ViewState["From"] = range != null ? range[0] : null;
                ViewState["To"] = range != null ? range[1] : null;
            }
        }

        public DBOperativeCollection GetOperatives(string family)
        {
            DBOperativeCollection ops = new DBOperativeCollection();
            DateTime date;
            // A missing or unparsable From adds no condition, so the range stays open at that end.
            if (DateTime.TryParse(ViewState["From"] as string, out date))
                ops.Add(new IDOperativeByCommonID(family, Bind, ComparisonOperator.GreaterThanOrEqual, date.Date));
            // The upper bound is midnight after To and is exclusive, so a To of day D matches
            // every time on D.
            if (DateTime.TryParse(ViewState["To"] as string, out date))
                ops.Add(new IDOperativeByCommonID(family, Bind, ComparisonOperator.LessThan, date.Date.AddDays(1)));
            return ops;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"date\" name=\"" + UniqueID + "$from\" value=\"" + HttpUtility.HtmlAttributeEncode(ViewState["From"] as string) + "\" /> - ");
            writer.Write("<input type=\"date\" name=\"" + UniqueID + "$to\" value=\"" + HttpUtility.HtmlAttributeEncode(ViewState["To"] as string) + "\" />");
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            ViewState["From"] = postCollection[UniqueID + "$from"];
            ViewState["To"] = postCollection[UniqueID + "$to"];
            // Returning false means no change event is raised for this control.
            return false;
        }

        public void RaisePostDataChangedEvent() { }
    }
}
