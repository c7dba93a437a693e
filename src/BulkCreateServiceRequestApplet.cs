/*
 * Creates one service request for each account in a chosen set of billing accounts, all from a
 * single template request the user fills in. InitView stores the account keys in _selectedAccounts
 * and opens a modal page, and the keys survive between requests through SaveStateSettings and
 * RetrieveStateSettings. The template lives in CompList, and its request type is chosen through a
 * lookup applet whose callback loads it. OnSaveRequests then copies the template for each account
 * inside one transaction and commits only if every account succeeds.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Welririx.Core.Security;


namespace Welririx.Billing
{
    public class BulkCreateServiceRequestApplet : ChildVisualApplet
    {
        private const string _AccountMoniker = "Welririx.Billing.Account";
        private const string _ServiceRequestMoniker = "Welririx.CRM.ServiceRequest";

        private const string _SelectAccountsStateIdentifier = "SelectedAccounts";
        /// <summary>
        /// CompList ID used to fetch the template; it must match the name Moniker.GetCompName gives
        /// the service request moniker in SetDefaultValues.
        /// </summary>
        private const string _ServiceRequestCompListID = "ServiceRequest";

        /// <summary>
        /// Account keys to process, kept in state under SelectedAccounts between requests.
        /// </summary>
        private List<int> _selectedAccounts;

        protected override string PageUrl
        {
            get { return PagePath + "/BulkCreateServiceRequest.aspx"; }
        }

        public BulkCreateServiceRequestApplet()
        {
        }

        /// <summary>
        /// Clean up require state settings.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            ClearStateValue(_SelectAccountsStateIdentifier);
            base.CleanUpStateSettings();
        }

        protected override void SaveStateSettings()
        {
            SaveStateValue(_SelectAccountsStateIdentifier, _selectedAccounts);
            base.SaveStateSettings();
        }

        protected override Result RetrieveStateSettings()
        {
            _selectedAccounts = GetStateValue<List<int>>(_SelectAccountsStateIdentifier);
            return base.RetrieveStateSettings();
        }

        /// <summary>
        /// Accepts any enumerable whose items are ints; each becomes a key in a new list that
        /// replaces any earlier selection. Anything that is not enumerable gives a Fatal result and
        /// no window.
        /// </summary>
        public override Result InitView(object list)
        {
            Result result = Result.Success;
            var accKeyList = list as IEnumerable;
            if (accKeyList != null)
            {
                _selectedAccounts = new List<int>();
                foreach (int acc in accKeyList)
                {
                    _selectedAccounts.Add(acc);
                }
                const int viewWidth = 650;
                const int viewHeight = 436;
                string title = LoadLocalString("Title");
                result += OpenModalWindow(PageUrl, viewWidth, viewHeight, title);
            }
            else
            {
                result = new Result(0, ResultSeverity.Fatal, "Parameter must be a list of account keys");
            }
            return result;
        }

        /// <summary>
        /// Turns a component list of accounts into their keys; an empty list returns success
        /// without opening the window.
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

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                CompList.Add(NewComponent(_ServiceRequestMoniker, CurrentUser), Moniker.GetCompName(_ServiceRequestMoniker));
            }

            return result;
        }
        /// <summary>
        /// Re-applies the request type key already on the template through OnSelectRequestType,
        /// which reloads that type by ID.
        /// </summary>
        public Result OnRequestTypeChange()
        {
            IServiceRequest serviceRequest = (IServiceRequest)CompList.GetByID(_ServiceRequestCompListID);
            string requestType = serviceRequest.RequestType.RequestType;
            return OnSelectRequestType(requestType);
        }

        /// <summary>
        /// Lookup callback: takes the first argument, trimmed, as the request type key and loads
        /// that type onto the template. With no arguments it returns success and changes nothing.
        /// </summary>
        public Result OnSelectRequestType(params object[] keys)
        {
            Result result = Result.Success;
            if (keys != null && keys.Length > 0)
            {
                string requestTypeKey = keys[0].ToString().Trim();
                IServiceRequest serviceRequest = (IServiceRequest)CompList.GetByID(_ServiceRequestCompListID);
                serviceRequest.RequestType.RequestType = requestTypeKey;
                result = serviceRequest.RequestType.LoadByID();
            }
            return result;
        }

        public Result OpenReqTypeLookupWin()
        {
            Result result = Result.Success;
            // A null control value becomes an empty string, which is passed to the lookup as its
            // starting value.
            string val = GetControlValue("ebRequestType")==null?"":GetControlValue("ebRequestType").ToString();
            result = CallChildApplet("Welririx.CRM.RequestTypeLookupApplet", new EventDelegate(OnSelectRequestType), val);
            return result;
        }

        /// <summary>
        /// Returns success without saving anything if page validation fails. Otherwise each account
        /// is loaded and processed in turn. The loop stops at the first failure, and the
        /// transaction is then rolled back instead of committed. On success the modal closes and
        /// returns the number of accounts.
        /// </summary>
        public Result OnSaveRequests()
        {
            Result result = Result.Success;

            if (!ValidatePageControls())
            {
                return result;
            }

            const string transactionName = "CreateMultipleServiceRequests";
            IServiceRequest serviceRequest = (IServiceRequest)CompList.GetByID(_ServiceRequestCompListID);
            result = serviceRequest.BeginTransaction(transactionName);

            if (result.IsSuccess)
            {
                try
                {
                    foreach (int accKey in _selectedAccounts)
                    {
                        // Each account is loaded fresh by key; a failed load ends the loop the
                        // same way a failed request does.
                        IAccount account = ServerApplication.NewComponent<IAccount>();
                        account.AccountKey = accKey;
                        result = account.LoadByKey();
                        if (result.IsSuccess)
                        {
                            result = ProcessIndividualAccount(account);
                        }
                        if (result.HasFailed) break;
                    }

                    if (result.IsSuccess)
                    {
                        result = serviceRequest.CommitTransaction(transactionName);
                    }
                    else
                    {
                        // The transaction is rolled back on failure, with += keeping the
                        // failure message in the result.
                        result += serviceRequest.RollBackTransaction(transactionName);
                    }
                }
                catch (Exception ex)
                {
                    // An exception also triggers a rollback, and its error is added to the result,
                    // so the modal does not close.
                    result += serviceRequest.RollBackTransaction(transactionName);
                    result += new Result(0, ResultSeverity.Error, "Unexpected error while creating service requests", ex);
                }
            }

            if (result.IsSuccess)
            {
                result = CloseModalView(_selectedAccounts.Count);
            }

            return result;
        }

        /// <summary>
        /// Builds one request by copying the template, then points it at the account and its
        /// address. The primary caller's contact is the first account contact whose identity full
        /// name equals the current responsible party name; with no match the call gets no contact.
        /// </summary>
        private Result ProcessIndividualAccount(IAccount account)
        {
            Result result = Result.Success;
            IServiceRequest inMemSR = (IServiceRequest)CompList.GetByID(_ServiceRequestCompListID);
            IServiceRequest sr = NewComponent<IServiceRequest>();
            result = sr.CopyFrom(inMemSR);

            if (result.IsSuccess)
            {
                sr.Account = account;
                sr.Address = account.Address;
                ICustomerCall cc = NewComponent<ICustomerCall>();
                cc.IsPrimaryCaller = true;
                string rp = account.CurrentResponsibleParty.ResponsibleParty;
                foreach (IAccountContact contact in account.Contacts)
                {
                    if (contact.Identity.FullName == rp)
                    {
                        cc.Contact = contact.Contact;
                        break;
                    }
                }

                result = sr.CreateServiceRequest(cc);
            }
            return result;
        }



    }
}
