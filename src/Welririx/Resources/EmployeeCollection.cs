/*
 * Lists employees; the EmployeeID is kept as a filter of the collection, not as a field.
 */
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>Employees, filtered by employee ID.</summary>
    public class EmployeeCollection : BusinessCollection<Employee, IEmployee>
    {
        public string EmployeeID { get { return GetFilter<string>(); } set { SetFilter(value); } }
    }
}
