namespace Welririx.Billing
{
    /// <summary>The features of billing that can be switched on or off.</summary>
    public enum BillingFeatureSwitches
    {
        AccountResponsiblePartyOrCivilEnglinger,
        AddAdjustmentPackage,
        AddParentAdjustments,
        AdjustmentPackage,
        BudgetBilling,
        CA6350EnableCreditsAsAJob,
        Collections,
        Deposits,
        DirectDebit,
        Lien,
        NewBillFormat,
        PaymentArrangement,
        PaymentArrangements,
        ShowBankruptcy
    }
}
