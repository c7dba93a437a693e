/*
 * Names where a move out stands; None is the first member, so it is the default of an unset field.
 */
namespace Welririx.Billing
{
    /// <summary>Where an account's move out stands.</summary>
    public enum MoveOutStatus
    {
        None,
        Undefined,
        Move_Out_Requested,
        Move_Out_Expected,
        Move_Out_Cancelled,
        Initiated,
        Pending,
        Deferred,
        Failed,
        Expired,
        Finished,
        AdminMoveOut
    }
}
