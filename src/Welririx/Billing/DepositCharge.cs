using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A deposit charged to an account.</summary>
    public class DepositCharge : BusinessComponent, IDepositCharge
    {
        public int DepositChargeKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        public ILineItemSetup LineItemSetup { get { return Ref<LineItemSetup>(); } set { SetRef(value); } }

        /// <summary>"Y" once the charge is paid in full.</summary>
        public string FullyPaidStat { get { return Get<string>(); } set { Set(value); } }

        public bool IsWaived { get { return Get<bool>(); } set { Set(value); } }

        public DateTime WaivedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public IEmployee WaivedBy { get { return Ref<Employee>(); } set { SetRef(value); } }

        public IComments Comments { get { return Ref<Comments>(); } set { SetRef(value); } }

        /// <summary>A charge can be waived while it is neither waived nor paid in full.</summary>
        public Result IsWaiveable(ref bool waiveable)
        {
            waiveable = !IsWaived && FullyPaidStat != "Y";
            return Result.Success;
        }

        /// <summary>Saves the comments and marks the charge waived now by WaivedBy.</summary>
        public Result WaiveDepositCharge()
        {
            Result result = Comments.Update();
            Comments = Comments;
            WaivedBy = WaivedBy;
            IsWaived = true;
            WaivedDateTime = ServerApplication.GetDateNow();
            return result + Update();
        }
    }
}
