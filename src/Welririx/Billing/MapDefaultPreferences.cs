using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>
    /// How much history the account page lists: each option limits a list to the last days in its
    /// value (Option1/Value1 for resolved activities, Option3/Value3 for logs) or to a number of
    /// rows (Option2/Value2, Option4/Value4). The defaults are the table's row.
    /// </summary>
    public class MapDefaultPreferences : BusinessComponent, IMapDefaultPreferences
    {
        public bool Option1 { get { return Get<bool>(); } set { Set(value); } }

        public int Value1 { get { return Get<int>(); } set { Set(value); } }

        public bool Option2 { get { return Get<bool>(); } set { Set(value); } }

        public int Value2 { get { return Get<int>(); } set { Set(value); } }

        public bool Option3 { get { return Get<bool>(); } set { Set(value); } }

        public int Value3 { get { return Get<int>(); } set { Set(value); } }

        public bool Option4 { get { return Get<bool>(); } set { Set(value); } }

        public int Value4 { get { return Get<int>(); } set { Set(value); } }

        /// <summary>The most rows a list of the account page shows; 0 for no limit.</summary>
        public int MaxCollectionRecords { get { return Get<int>(); } set { Set(value); } }

        /// <summary>Loads the default preferences.</summary>
        public Result LoadDefaultPreferences()
        {
            return BillingQuery.LoadFirst(this, null, BillingQuery.OrderBy("MapDefaultPreferences.MapDefaultPreferencesKey", Core.Data.OrderByDirection.Ascending));
        }
    }
}
