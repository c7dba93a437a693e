using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>
    /// How much history the account page lists: each option limits a list to the last days in its
    /// value (Option1/Value1 for resolved activities, Option3/Value3 for logs) or to a number of
    /// rows (Option2/Value2, Option4/Value4).
    /// </summary>
    public interface IMapDefaultPreferences : IComponent
    {
        bool Option1 { get; set; }

        int Value1 { get; set; }

        bool Option2 { get; set; }

        int Value2 { get; set; }

        bool Option3 { get; set; }

        int Value3 { get; set; }

        bool Option4 { get; set; }

        int Value4 { get; set; }

        int MaxCollectionRecords { get; }

        Result LoadDefaultPreferences();
    }
}
