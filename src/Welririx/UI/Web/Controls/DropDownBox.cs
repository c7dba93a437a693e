/*
 * Renders an HTML select whose items and selected value are kept in view state, so both survive
 * postbacks. Items come from markup, from AddItem, from SetItemsFromEnum, or on load from a query
 * built from ListBind when the list is still empty. On a postback, LoadPostData takes the posted
 * value. When that value differs from the current one, ASP.NET calls RaisePostDataChangedEvent,
 * which raises SelectRuleId through the page. As a search field, a non-empty selection becomes an
 * equality operative on Bind.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A choice among items; the items and the selection are kept across postbacks.
    /// A rule named by SelectRuleId is raised when the user picks another item.</summary>
    [ParseChildren(true, "Items")]
    public class DropDownBox : System.Web.UI.WebControls.WebControl, ISearchField, IPostBackDataHandler
    {
        public DropDownBox() : base(HtmlTextWriterTag.Select) { }

        public string Bind { get; set; }
        public string SelectRuleId { get; set; }
        public string LabelText { get; set; }
        public System.Web.UI.WebControls.Unit LabelOffset { get; set; }
        public string Moniker { get; set; }
        public string Top { get; set; }
        public string Left { get; set; }

        /// <summary>The property path whose enum the items list.</summary>
        public string ListBindEnum { get; set; }

        /// <summary>Lists every member of an enum, the member's name as value and text.</summary>
        public void SetItemsFromEnum(System.Type enumType)
        {
            // Clearing first means a repeat call leaves one item per name instead of appending
            // duplicates.
            Items.Clear();
            foreach (string name in System.Enum.GetNames(enumType))
                Items.Add(new DropDownItem(name, name, ""));
        }

        /// <summary>"Table.Column": the items are the table's rows, each row's key the value and the column the text.</summary>
        public string ListBind { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Items restored from view state on a postback skip the query, so rows are not added
            // again on each request.
            if (string.IsNullOrEmpty(ListBind) || Items.Count > 0)
                return;
            // ListBind must contain a dot, because the query needs steps[1]. Parts after the
            // second are ignored.
            string[] steps = ListBind.Split('.');
            // "Customer.Name" reads CustomerKey and Name from Customer, ordered by Name. row[0]
            // becomes each item's value and row[1] its text.
            foreach (System.Data.DataRow row in Database.Query("SELECT " + steps[0] + "Key, " + steps[1] + " FROM " + steps[0] + " ORDER BY " + steps[1]).Rows)
                Items.Add(new DropDownItem(Converter.CastToString(row[0]), Converter.CastToString(row[1]), ""));
        }

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public List<DropDownItem> Items
        {
            get
            {
                // The new list is stored in view state at once, so later Adds change the stored
                // instance rather than a detached copy.
                List<DropDownItem> items = ViewState["Items"] as List<DropDownItem>;
                if (items == null)
                    ViewState["Items"] = items = new List<DropDownItem>();
                return items;
            }
        }

        public string SelectedValue
        {
            get
            {
                string value = ViewState["Selected"] as string;
                // With nothing stored, the first item's value counts as selected. With no items
                // the result is null.
                if (value == null && Items.Count > 0)
                    value = Items[0].Value;
                return value;
            }
            set { ViewState["Selected"] = value; }
        }

        /// <summary>The items go with the view state whenever they changed in place.</summary>
        protected override object SaveViewState()
        {
            // The list is changed in place, which view state does not track. Marking the entry
            // dirty makes the list saved whenever it exists.
            if (ViewState["Items"] != null)
                ViewState.SetItemDirty("Items", true);
            return base.SaveViewState();
        }

        public void AddItem(DropDownItem item)
        {
            Items.Add(item);
        }

        /// <summary>The index of the selected item; -1 selects none.</summary>
        public int SelectedIndex
        {
            // Returns the first item whose value equals the selection, or -1 when no item matches.
            get { return Items.FindIndex(i => i.Value == SelectedValue); }
            // Out of range stores an empty string, not null, so the getter no longer falls back to
            // the first item.
            set { SelectedValue = value >= 0 && value < Items.Count ? Items[value].Value : ""; }
        }

        public object Value
        {
            get { return SelectedValue; }
            set { SelectedValue = Converter.CastToString(value); }
        }

        public DBOperativeCollection GetOperatives(string family)
        {
            DBOperativeCollection ops = new DBOperativeCollection();
            // A null or empty selection adds no operative, so this field does not narrow the
            // search.
            if (!string.IsNullOrEmpty(SelectedValue))
                ops.Add(new IDOperativeByCommonID(family, Bind, ComparisonOperator.Equals, SelectedValue));
            return ops;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(LabelText))
                writer.Write("<label for=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(LabelText) + "</label> ");
            base.Render(writer);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The name is UniqueID, so the browser posts the choice under the key that
            // LoadPostData reads.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (!string.IsNullOrEmpty(SelectRuleId))
                writer.AddAttribute("onchange", Page.ClientScript.GetPostBackEventReference(this, ""));
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // The value is read once, so with no stored selection the fallback first item is the
            // option marked selected.
            string selected = SelectedValue;
            foreach (DropDownItem item in Items)
                writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.Value) + "\"" + (item.Value == selected ? " selected=\"selected\"" : "") + ">"
                    + HttpUtility.HtmlEncode(item.Text) + "</option>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            // A missing or unchanged value returns false, so the rule is raised only when the user
            // picked another item.
            if (posted == null || posted == SelectedValue)
                return false;
            SelectedValue = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            // The rule gets this control's ID and no arguments.
            if (!string.IsNullOrEmpty(SelectRuleId))
                ((Page)Page).RaiseRule(ID, SelectRuleId, null);
        }
    }
}
