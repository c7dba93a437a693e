using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    /// <summary>
    /// Sets the same fields on many components of one kind at once. Its page shows, for each
    /// field, a control whose Bind names the property ("Account.BillingCycle.Code") and a check
    /// box "cb" + the field's name that chooses it: ebBillingCycle is written when cbBillingCycle
    /// is ticked. The page puts its values on the applet's template component (CompList); Save
    /// writes the chosen ones on every component in one transaction and answers with how many
    /// were updated.
    /// </summary>
    public abstract class BulkUpdateApplet : ChildVisualApplet
    {
        private const string m_SVKeys = "Welririx.BulkUpdate.Keys";

        /// <summary>The interface of the components updated, such as IAccount.</summary>
        protected abstract Type ComponentType { get; }

        /// <summary>The CompList ID of the template component.</summary>
        protected abstract string CompListID { get; }

        protected abstract string ViewPage { get; }
        protected abstract int Width { get; }
        protected abstract int Height { get; }
        protected abstract string Title { get; }

        protected override Result SetDefaultValues()
        {
            CompList.Add(ServerApplication.NewComponent(ComponentType), CompListID);
            return base.SetDefaultValues();
        }

        /// <summary>Opens the page for the components of the keys; no keys open nothing.</summary>
        public Result InitView(List<int> keys)
        {
            if (keys.Count == 0)
                return Result.Success;
            SaveStateValue(m_SVKeys, keys);
            return OpenModalWindow(ViewPage, Width, Height, Title);
        }

        /// <summary>Writes the chosen fields on every component and closes, answering with their number.</summary>
        public Result OnSave()
        {
            List<int> keys = GetStateValue<List<int>>(m_SVKeys);
            object template = CompList.GetByID(CompListID);
            List<ISearchField> fields = Page.ViewControls().OfType<ISearchField>()
                .Where(f => !string.IsNullOrEmpty(f.Bind) && IsChosen((System.Web.UI.Control)f)).ToList();

            Result result = Result.Success;
            Database.BeginTransaction();
            try
            {
                foreach (int key in keys)
                {
                    IComponent component = (IComponent)ServerApplication.NewComponent(ComponentType);
                    component.PrimaryKey = key;
                    result += component.LoadByKey();
                    foreach (ISearchField field in fields)
                        PropertyPath.Set(component, field.Bind, PropertyPath.Get(template, field.Bind));
                    result += component.Update();
                    if (result.HasFailed)
                        break;
                }
                Database.EndTransaction(result.IsSuccess);
            }
            catch
            {
                Database.EndTransaction(false);
                throw;
            }
            return result.IsSuccess ? CloseModalView(keys.Count) : result;
        }

        public Result OnCancel()
        {
            return CloseModalView();
        }

        /// <summary>Whether the field's check box (cb and the field's name) is ticked.</summary>
        private bool IsChosen(System.Web.UI.Control field)
        {
            Controls.CheckBox choose = Page.FindViewControl("cb" + field.ID.Substring(2)) as Controls.CheckBox;
            return choose != null && choose.Visible && choose.Checked;
        }
    }
}
