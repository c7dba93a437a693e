using System.Collections.Generic;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The preference editor of a dashboard item: it puts the user's choices into the preferences the dashboard saves.</summary>
    public interface IMyWelririxPreferenceApplet
    {
        Result StorePreferences(Dictionary<string, object> prefs);
    }
}
