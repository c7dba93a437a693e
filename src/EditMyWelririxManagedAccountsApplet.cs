/*
 * Edits the settings of a dashboard item for managed accounts: a title, a refresh rate and a view
 * choice in a dropdown. InitView keeps the item configuration and a dictionary of pending
 * preference values in fields, then swaps the edit control into a container. These two fields are
 * saved to state and read back across requests. InitialLoad copies the title and refresh rate into
 * edit boxes and preselects the view, taking a pending value first and a stored user preference
 * second. StorePreferences writes the dropdown choice back into the dictionary under the key that
 * MyWelririxManagedAccountsApplet reads.
 */
using System.Collections.Generic;
using ACM = Welririx.Core.AccessControl;
using ADO = Welririx.Core.Data;
using BCS = Welririx.Core.Business;
using BC = Welririx.Billing;
using UI = Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    public class EditMyWelririxManagedAccountsApplet : Welririx.UI.Web.ContainedVisualApplet, Welririx.UI.Web.Controls.IMyWelririxPreferenceApplet
    {
        /// <summary>
        /// Preference key that MyWelririxManagedAccountsApplet reads to pick its filter. Renaming it
        /// disconnects the saved view from the grid.
        /// </summary>
        public static string ManagedAccountsPreferenceView = "MyWelririxManagedAccountsViewSettings";

        private const string ViewDropDown = "ddbViewSetting";
        MyWelririxItemUserConfig _config = null;
        /// <summary>
        /// Holds preference values chosen but not yet stored for the user. InitialLoad gives them
        /// priority over CurrentUser.Preferences.
        /// </summary>
        Dictionary<string, object> _tempPreferences = null;

        protected override string PageUrl
        {
            get
            {
                return PagePath + "../../Delinquency/ManageDelinquencyApplet/EditMyWelririxDelinquencyPrefs.ascx";
            }
        }

        protected override Core.Result InitialLoad()
        {
            // This reads _config, so InitView or RetrieveStateSettings must have set it before
            // InitialLoad runs.
            EditBox dashboardTitle = (EditBox)FindControl("eb_DashboardTitle");
            (dashboardTitle as EditBox).Text = _config.Title;

            EditBox refreshtime = (EditBox)FindControl("eb_DashboardRefresh");
            (refreshtime as EditBox).Text = _config.RefreshRate.ToString();

            DropDownBox view = FindControl<DropDownBox>(ViewDropDown);
            if (view != null)
            {
                // A pending value wins over the stored preference. For example, pending "Assigned"
                // with stored "Supervisor" selects "Assigned". If neither exists, the dropdown
                // keeps its default selection.
                if (_tempPreferences.ContainsKey(ManagedAccountsPreferenceView))
                {
                    view.SelectedValue = _tempPreferences[ManagedAccountsPreferenceView].ToString();
                }
                else if (CurrentUser.Preferences.Get(ManagedAccountsPreferenceView) != null)
                    view.SelectedValue = CurrentUser.Preferences.Get(ManagedAccountsPreferenceView).ToString();
            }
            return base.InitialLoad();
        }
        public Core.Result InitView(MyWelririxItemUserConfig config, Dictionary<string, object> tempPreferences)
        {
            _config = config;
            _tempPreferences = tempPreferences;

            return SwapView("UserControlContainer1",
                PagePath + "../../Delinquency/ManageDelinquencyApplet/EditMyWelririxDelinquencyPrefs.ascx");
        }
        protected override void SaveStateSettings()
        {
            // RetrieveStateSettings reads these same two keys back and CleanUpStateSettings clears
            // them. Renaming a key in one place but not the others loses the value between
            // requests.
            SaveStateValue("dashboardConfig", _config);
            SaveStateValue("temppref", _tempPreferences);
            base.SaveStateSettings();
        }
        protected override Core.Result RetrieveStateSettings()
        {
            _config = (MyWelririxItemUserConfig)GetStateValue("dashboardConfig");
            _tempPreferences = GetStateValue<Dictionary<string, object>>("temppref");
            return base.RetrieveStateSettings();
        }
        protected override void CleanUpStateSettings()
        {
            ClearStateValue("dashboardConfig");
            ClearStateValue("temppref");
            base.CleanUpStateSettings();
        }

        #region IMyWelririxPreferenceApplet Members

        public Core.Result StorePreferences(Dictionary<string, object> prefs)
        {
            // When the dropdown yields null, the prefs dictionary is left untouched.
            string view = GetControlValContaining<string>(ViewDropDown);
            if (view != null)
            {
                // The value is replaced when the key is present and added otherwise. Calling
                // Dictionary.Add on an existing key would throw an ArgumentException.
                if (prefs.ContainsKey(ManagedAccountsPreferenceView))
                {
                    prefs[ManagedAccountsPreferenceView] = view;
                }
                else
                {
                    prefs.Add(ManagedAccountsPreferenceView, view);
                }
            }
            return Core.Result.Success;
        }

        #endregion
    }
}
