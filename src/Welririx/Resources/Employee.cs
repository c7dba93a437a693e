using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>An employee of the utility: the user who is assigned an account or acts on one.</summary>
    public class Employee : BusinessComponent, IEmployee
    {
        public string EmployeeID { get { return Get<string>(); } set { Set(value); } }

        public string Name { get { return Get<string>(); } set { Set(value); } }

        public IContact Contact { get { return Ref<Contact>(); } set { SetRef(value); } }

        public Core.Result LoadByID()
        {
            return Billing.BillingQuery.LoadFirst(this, Billing.BillingQuery.Where(Billing.BillingQuery.Is("Employee.EmployeeID", EmployeeID)), null);
        }

        /// <summary>Whether this stands for no employee (no row was loaded).</summary>
        public bool IsNullRec { get { return PrimaryKey == NullDefault.IntDefault; } }
    }
}
