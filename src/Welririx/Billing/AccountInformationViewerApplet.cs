using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The account viewer's checks of whether a move in or move out can still be changed.</summary>
    public partial class AccountInformationViewerApplet
    {
        /// <summary>A completed move in is modified and cancelled under the move-in rights.</summary>
        private Result ValidateAccountForMoveInModification(IAccount account, out bool validForModify, out bool validForCancel)
        {
            validForModify = CurrentUser.HasAccess(accid_MoveIn_Initiate);
            validForCancel = CurrentUser.HasAccess(accid_MoveIn_Cancel);
            return Result.Success;
        }

        /// <summary>A move out in progress is modified and cancelled under the move-out rights while
        /// it is initiated or has failed; a completed or expired one no longer.</summary>
        private Result ValidateAccountForMoveOutModification(IAccount account, out bool validForModify, out bool validForCancel)
        {
            bool open = account.MoveOutStatus == MoveOutStatus.Initiated || account.MoveOutStatus == MoveOutStatus.Failed;
            validForModify = open && CurrentUser.HasAccess(accid_MoveOut_Initiate);
            validForCancel = open && CurrentUser.HasAccess(accid_MoveOut_Cancel);
            return Result.Success;
        }
    }
}
