/*
 * Supplies the account-specific settings for the bulk update flow in BulkUpdateApplet: IAccount as
 * the component type, Account as the CompList ID, the page, a 600 by 350 window and its title. It
 * also accepts a component list of accounts, and it hides the billing cycle controls for users
 * without the Utility Billing license.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Welririx.Billing
{
    public class BulkUpdateAccountApplet : BulkUpdateApplet
    {
        private const string m_BillingAccount = "Account";

        protected override Type ComponentType
        {
            get { return typeof(IAccount); }
        }

        protected override string CompListID
        {
            get { return m_BillingAccount; }
        }

        protected override string ViewPage
        {
            get { return PagePath + "/BulkUpdateAccount.aspx"; }
        }

        protected override int Width
        {
            get { return 600; }
        }

        protected override int Height
        {
            get { return 350; }
        }

        protected override string Title
        {
            get { return "Update Accounts"; }
        }

        /// <summary>
        /// Collects each account's key and passes the list to InitView; an empty list returns
        /// success and opens nothing.
        /// </summary>
        public Result InitView(ComponentList cl)
        {
            Result result = Result.Success;
            var accKeyList = new List<int>();
            if (cl.Count > 0)
            {
                accKeyList.AddRange(cl.Select(x => ((IAccount)x).AccountKey));
                result += InitView(accKeyList);
            }

            return result;
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            
            // Runs only when the base load succeeded; either control may be absent, in which case
            // it is skipped.
            if (result.IsSuccess && !CurrentUser.HasPurchasedServerLicense("Utility Billing"))
            {
                //no utility billing, hide cycle checkbox and edit box
                CheckBox cycleToUse = FindControl<CheckBox>("cbBillingCycle");
                if (cycleToUse != null)
                {
                    cycleToUse.Visible = false;
                }

                EditBox cycle = FindControl<EditBox>("ebBillingCycle");
                if (cycle != null)
                {
                    cycle.Visible = false;
                }
            }

            return result;
        }

    }
}
