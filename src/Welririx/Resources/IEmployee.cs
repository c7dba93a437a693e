using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>An employee of the utility: the user who is assigned an account or acts on one.</summary>
    public interface IEmployee : IComponent
    {
        string EmployeeID { get; set; }

        bool IsNullRec { get; }

        string Name { get; set; }

        IContact Contact { get; set; }

        /// <summary>Loads the employee of the EmployeeID.</summary>
        Core.Result LoadByID();
    }
}
