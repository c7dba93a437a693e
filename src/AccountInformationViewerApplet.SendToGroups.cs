using System;
using System.Data.SqlTypes;
using System.Text;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Security;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
        /// <summary>
        /// Adds the Senders to the Group Area that will display Send Copies To's.
        /// </summary>
        /// <param name="p_gaAccountContact">
        /// The Contact Group Area to add the GroupArea to.
        /// </param>
        /// <param name="p_objDynamicGUI">This will end up referencing the Parent Group Area sent in.</param>
        /// <returns></returns>
        private Result CreateSendCopiesToGroupArea(GroupArea p_gaAccountContact, DynamicGUI p_objDynamicGUI)
        {
            // This starts as Success, and each step below combines its result into it with +=.
            Result m_enmResult = Result.Success;

            // A missing account, or a component that is not an IAccount, is not an error. The
            // method returns Success and adds nothing to the page.
            IAccount m_objAccount = CompList.GetByID(m_COMPID_AccountView) as IAccount;

            if(m_objAccount !=null)
            { 
                // Rows are shown oldest FromDate first, and the key breaks ties, so the on-screen
                // order and the index suffix of each control stay the same between loads.
                m_enmResult += m_objAccount.SendCopiesStrings.SetOrderBy("FROMDATE", OrderByDirection.Ascending, "SendCopiesToKey", OrderByDirection.Ascending);
                // Load The Collection
                m_enmResult += m_objAccount.SendCopiesStrings.Load();

                // Nothing is drawn, not even the panel heading, when the sort, the load or
                // anything before them failed, or when the collection is empty. If every row has
                // expired, the panel still appears, just with no entries.
                if (m_enmResult.IsSuccess && m_objAccount.SendCopiesStrings.Count > 0)
                {
                    // Create The Group Area For Send Copies To
                    m_enmResult += CreateGroupArea(p_gaAccountContact, "gaSendCopiesTo", "SEND COPIES TO", "Billing\\Account Contacts\\32x32_SendCopiesTo.gif", 1, 2);

                    // Add In Each Control To The GroupArea That Was Just Created
                    int m_iCount = 0;
                    // Put This Into A For Loop For Naming Purposes
                    foreach (ISendCopiesTo a_iSendCopiesTo in m_objAccount.SendCopiesStrings)
                    {
                        // If The SendCopiesTo Row Has A ToDate & That Date Is Less Than Today... DON'T DISPLAY
                        // I.E. Only Show If The ToDate Is NULL Or ToDate >= Today's Date
                        if (a_iSendCopiesTo.ToDate == NullDefault.DateTimeDefault || a_iSendCopiesTo.ToDate >= ServerApplication.GetDateToday())
                        {
                            // We Have To Make A New One Because A Previous Exists, And We Don't Want To mash it.
                            p_objDynamicGUI = new DynamicGUI(p_gaAccountContact);
                            // Here We Must Set The Parent
                            p_objDynamicGUI.SetParent("gaSendCopiesTo");

                            // Begin Building Address String
                            StringBuilder m_sbAddress = new StringBuilder();

                            // Send To Line 1
                            string m_sSendToLine_1 = NullDefault.StringDefault;
                            // Check This String To Add Smart Field Tags
                            m_enmResult += BuildNameString(a_iSendCopiesTo.SendToLine1, out m_sSendToLine_1);
                            // The result accumulates across every row. Once any BuildNameString
                            // call fails, the name lines of this row and of all later rows are
                            // left out, while their address, date and copy text are still
                            // appended.
                            if (m_enmResult.IsSuccess)
                            {
                                // Add To Address
                                m_sbAddress.Append(m_sSendToLine_1);
                            }

                            // Only Add SendToLine 2 If It Has Value
                            if (a_iSendCopiesTo.SendToLine2.Length > 0)
                            {
                                // Send To Line 2
                                string m_sSendToLine_2 = NullDefault.StringDefault;
                                // Check This String To Add Smart Field Tags
                                m_enmResult += BuildNameString(a_iSendCopiesTo.SendToLine2, out m_sSendToLine_2);
                                // The same accumulated result gates this line, so an earlier
                                // failure also drops the second name line here.
                                if (m_enmResult.IsSuccess)
                                {
                                    // Add To Address
                                    m_sbAddress.Append(m_INSERTSpaces + m_sSendToLine_2);
                                }
                            }

                            // Address Line 1
                            m_sbAddress.Append(m_INSERTSpaces + a_iSendCopiesTo.AddressLine1);

                            // Only Add AddressLine 2 If It Has Value
                            if (a_iSendCopiesTo.AddressLine2.Length > 0)
                            {
                                // Address Line 2
                                m_sbAddress.Append(m_INSERTSpaces + a_iSendCopiesTo.AddressLine2);
                            }

                            // From And To Date
                            DateTime m_dtFromDate = a_iSendCopiesTo.FromDate;
                            // A ToDate equal to NullDefault.DateTimeDefault means the row has no
                            // end date. That same value both keeps the row visible in the filter
                            // above and leaves out the " To ..." part below.
                            DateTime m_dtToDate = a_iSendCopiesTo.ToDate;

                            // Cast The Send Copes Quantity To An Int
                            int m_iSendCopiesQuantity = Converter.CastToInt(a_iSendCopiesTo.SendCopiesQuantity);

                            // Range String
                            m_sbAddress.Append(m_INSERTSpaces + "Effective " + DisplayDate(m_dtFromDate));
                            // Only If To Date Has Value
                            if (m_dtToDate != NullDefault.DateTimeDefault)
                            {
                                // With both dates the text reads "Effective <from> To <to>". With
                                // no end date it stops after the from date, so an open-ended entry
                                // reads "Effective <from>".
                                m_sbAddress.Append(" To " + DisplayDate(m_dtToDate));
                            }
                            // Append The SendCopies Quantity
                            if (m_iSendCopiesQuantity > 1)
                            {
                                // Plural
                                m_sbAddress.Append(m_INSERTSpaces + "( " + m_iSendCopiesQuantity + " Copies Requested )");
                            }
                            else
                            {
                                // Singuler - Or Has No Value
                                m_sbAddress.Append(m_INSERTSpaces + "( " + m_iSendCopiesQuantity + " Copy Requested )");
                            }

                            // Add The String Controls
                            m_enmResult += p_objDynamicGUI.AddTextTemplate("ttSendCopiesTo_" + m_iCount.ToString(), "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                            // The label must be added after the parent is switched to the new text
                            // template, so the label nests inside that bulleted entry and not
                            // directly in the group area. The parent stays on this template until
                            // the next entry creates a fresh DynamicGUI.
                            p_objDynamicGUI.SetParent("ttSendCopiesTo_" + m_iCount.ToString());
                            m_enmResult += p_objDynamicGUI.AddLabel("lblSendCopiesTo_" + m_iCount.ToString(), m_sbAddress.ToString(), NullDefault.StringDefault, true);

                            // Increase Our Count
                            m_iCount++;
                        }
                    }
                }

            }
            // The returned value combines the results of every step, including per-row name
            // building and control creation, so one failed row marks the whole panel as not
            // successful.
            return m_enmResult;
        }

        /// <summary>
        /// Adds the Senders to the Group Area that will display Send Notices To's.
        /// </summary>
        /// <param name="p_gaAccountContact">
        /// The Contact Group Area to add the GroupArea to.
        /// </param>
        /// <param name="p_objDynamicGUI">This will end up referencing the Parent Group Area sent in.</param>
        /// <returns></returns>
        private Result CreateSendNoticesToGroupArea(GroupArea p_gaAccountContact, DynamicGUI p_objDynamicGUI)
        {
            // This starts as Success, and each step below combines its result into it with +=.
            Result m_enmResult = Result.Success;

            // A missing account, or a component that is not an IAccount, is not an error. The
            // method returns Success and adds nothing to the page.
            IAccount m_objAccount = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            if (m_objAccount != null)
            { 
                // Rows are shown oldest FromDate first, and the key breaks ties, so the on-screen
                // order and the index suffix of each control stay the same between loads.
                m_enmResult += m_objAccount.SendNoticesStrings.SetOrderBy("FROMDATE", OrderByDirection.Ascending, "SendNoticesToKey", OrderByDirection.Ascending);
                // Load The Collection
                m_enmResult += m_objAccount.SendNoticesStrings.Load();

                // Nothing is drawn, not even the panel heading, when the sort, the load or
                // anything before them failed, or when the collection is empty. If every row has
                // expired, the panel still appears, just with no entries.
                if (m_enmResult.IsSuccess && m_objAccount.SendNoticesStrings.Count > 0)
                {
                    // Create The Group Area For Send Notices To
                    m_enmResult += CreateGroupArea(p_gaAccountContact, "gaSendNoticesTo", "SEND NOTICES TO", "Billing\\Account Contacts\\32x32_SendNoticesTo.gif", 1, 3);

                    // Add In Each Control To The GroupArea That Was Just Created
                    int m_iCount = 0;
                    // Put This Into A For Loop For Naming Purposes
                    foreach (ISendNoticesTo a_iSendNoticesTo in m_objAccount.SendNoticesStrings)
                    {
                        // If The SendNoticesTo Row Has A ToDate & That Date Is Less Than Today... DON'T DISPLAY
                        // I.E. Only Show If The ToDate Is NULL Or ToDate >= Today's Date
                        if (a_iSendNoticesTo.ToDate == NullDefault.DateTimeDefault || a_iSendNoticesTo.ToDate >= ServerApplication.GetDateToday())
                        {
                            // We Have To Make A New One Because A Previous Exists, And We Don't Want To mash it.
                            p_objDynamicGUI = new DynamicGUI(p_gaAccountContact);
                            // Here We Must Set The Parent
                            p_objDynamicGUI.SetParent("gaSendNoticesTo");

                            // Begin Building Address String
                            StringBuilder m_sbAddress = new StringBuilder();

                            // Send To Line 1
                            string m_sSendToLine_1 = NullDefault.StringDefault;
                            // Check This String To Add Smart Field Tags
                            m_enmResult += BuildNameString(a_iSendNoticesTo.SendToLine1, out m_sSendToLine_1);
                            // The result accumulates across every row. Once any BuildNameString
                            // call fails, the name lines of this row and of all later rows are
                            // left out, while their address, date and copy text are still
                            // appended.
                            if (m_enmResult.IsSuccess)
                            {
                                // Add To Address
                                m_sbAddress.Append(m_sSendToLine_1);
                            }

                            // Only Add SendToLine 2 If It Has Value
                            if (a_iSendNoticesTo.SendToLine2.Length > 0)
                            {
                                // Send To Line 2
                                string m_sSendToLine_2 = NullDefault.StringDefault;
                                // Check This String To Add Smart Field Tags
                                m_enmResult += BuildNameString(a_iSendNoticesTo.SendToLine2, out m_sSendToLine_2);
                                // The same accumulated result gates this line, so an earlier
                                // failure also drops the second name line here.
                                if (m_enmResult.IsSuccess)
                                {
                                    // Add To Address
                                    m_sbAddress.Append(m_INSERTSpaces + m_sSendToLine_2);
                                }
                            }

                            // Address Line 1
                            m_sbAddress.Append(m_INSERTSpaces + a_iSendNoticesTo.AddressLine1);

                            // Only Add AddressLine 2 If It Has Value
                            if (a_iSendNoticesTo.AddressLine2.Length > 0)
                            {
                                // Address Line 2
                                m_sbAddress.Append(m_INSERTSpaces + a_iSendNoticesTo.AddressLine2);
                            }

                            // From And To Date
                            DateTime m_dtFromDate = a_iSendNoticesTo.FromDate;
                            // A ToDate equal to NullDefault.DateTimeDefault means the row has no
                            // end date. That same value both keeps the row visible in the filter
                            // above and leaves out the " To ..." part below.
                            DateTime m_dtToDate = a_iSendNoticesTo.ToDate;

                            // The Send Notices Quantity
                            int m_iSendNoticesQuantity = a_iSendNoticesTo.SendNoticesQuantity;

                            // Range String
                            m_sbAddress.Append(m_INSERTSpaces + "Effective " + DisplayDate(m_dtFromDate));
                            // Only If To Date Has Value
                            if (m_dtToDate != NullDefault.DateTimeDefault)
                            {
                                // With both dates the text reads "Effective <from> To <to>". With
                                // no end date it stops after the from date, so an open-ended entry
                                // reads "Effective <from>".
                                m_sbAddress.Append(" To " + DisplayDate(m_dtToDate));
                            }
                            // Append The SendNotices Quantity
                            if (m_iSendNoticesQuantity > 1)
                            {
                                // Plural
                                m_sbAddress.Append(m_INSERTSpaces + "( " + m_iSendNoticesQuantity + " Copies Requested )");
                            }
                            else
                            {
                                // Singuler - Or Has No Value
                                m_sbAddress.Append(m_INSERTSpaces + "( " + m_iSendNoticesQuantity + " Copy Requested )");
                            }

                            // Add The String Controls
                            m_enmResult += p_objDynamicGUI.AddTextTemplate("ttSendNoticesTo_" + m_iCount.ToString(), "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                            // The label must be added after the parent is switched to the new text
                            // template, so the label nests inside that bulleted entry and not
                            // directly in the group area. The parent stays on this template until
                            // the next entry creates a fresh DynamicGUI.
                            p_objDynamicGUI.SetParent("ttSendNoticesTo_" + m_iCount.ToString());
                            m_enmResult += p_objDynamicGUI.AddLabel("lblSendNoticesTo_" + m_iCount.ToString(), m_sbAddress.ToString(), NullDefault.StringDefault, true);

                            // Increase Our Count
                            m_iCount++;
                        }
                    }

                    // This resets the parent to the group area. Here p_objDynamicGUI is the object
                    // built for the last displayed row, or the caller's own object when no row was
                    // displayed. The change is local to this method, since the parameter was
                    // reassigned by value.
                    p_objDynamicGUI.SetParent("gaSendNoticesTo");
                }
            }

            // The returned value combines the results of every step, including per-row name
            // building and control creation, so one failed row marks the whole panel as not
            // successful.
            return m_enmResult;
        }

        /// <summary>
        /// Creates A GroupArea For Send Copies/Notices To.
        /// </summary>
        /// <param name="p_gaParentGroupArea">
        /// The Parent GroupArea (Contacts) We Add The GroupArea To.
        /// </param>
        /// <param name="p_sGroupAreaId">
        /// The Group Area Id For The Send Copies Or Notices To.
        /// </param>
        /// <param name="p_sTitle">
        /// The Group Area Title.
        /// </param>
        /// <param name="p_sIconUrl">
        /// The Icon To Use For The Group Area.
        /// </param>
        /// <param name="p_iColumnPosition">
        /// The Column Position To Put The GroupArea.
        /// </param>
        /// <param name="p_iRowPosition">
        /// The Row Position To Put The GroupArea.
        /// </param>
        /// <returns></returns>
        private Result CreateGroupArea(GroupArea p_gaParentGroupArea, string p_sGroupAreaId, string p_sTitle, string p_sIconUrl, int p_iColumnPosition, int p_iRowPosition)
        {
            // This starts as Success and is never changed in this method.
            Result m_enmResult = Result.Success;

            // Create A New GroupArea To Place Inside The GRoupArea Above
            GroupArea m_gaGroupArea = new GroupArea();
            // The ID must match the name later passed to SetParent, "gaSendCopiesTo" or
            // "gaSendNoticesTo", or the entries will have no parent to attach to.
            m_gaGroupArea.ID = p_sGroupAreaId;
            // Don't Follow The Right Edge
            m_gaGroupArea.FollowsRightEdge = false;

            // Set Layout Style & Set Icon
            m_gaGroupArea.LayoutStyle = GroupArea.AutoLayoutStyle.RowOrientationItemsTopAligned;
            // The path is relative, such as the one under "Billing\\Account Contacts", and uses
            // backslash separators as passed in by the callers.
            m_gaGroupArea.IconUrl = p_sIconUrl;

            // Set The GroupArea Title
            m_gaGroupArea.Title = p_sTitle;

            // Set The Column And Row Position
            p_gaParentGroupArea.PositionedControls.AddAtPosition(m_gaGroupArea, p_iColumnPosition, p_iRowPosition);

            // This always returns Success. Any failure from AddAtPosition is not reported through
            // the result.
            return m_enmResult;
        }
    }
}
