using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A search criterion: a control bound to a property path, compared with its value.</summary>
    public interface ISearchField : IValueControl
    {
        /// <summary>The property path that the value is compared with, such as "Account.Number".</summary>
        string Bind { get; }

        /// <summary>The where operatives of the control's value; none when it is empty.</summary>
        DBOperativeCollection GetOperatives(string family);
    }
}
