using System.Collections.Specialized;
using Welririx.Core;
using Welririx.Core.AccessControl;

namespace Welririx.UI.Web.Controls
{
    /// <summary>An applet that a dashboard shows as a to-do list: a grid it fills and the commands on its rows.</summary>
    public interface IToDoList
    {
        /// <summary>Sets up the grid's columns and fills it.</summary>
        Result InitializeToDoListGrid(Grid grid, IAccessUser user, StringDictionary parameters);

        /// <summary>Fills the grid's rows again.</summary>
        Result UpdateToDoListGrid(string gridID, GridState gridState, IAccessUser user, StringDictionary parameters);

        /// <summary>Adds the commands that act on the selected rows; each names a public method taking the grid's ID.</summary>
        Result PopulateToDoListActionCommands(MenuCommandCollection commands);
    }
}
