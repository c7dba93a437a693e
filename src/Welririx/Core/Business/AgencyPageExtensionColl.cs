namespace Welririx.Core.Business
{
    /// <summary>The fields that the agency added to a page, by the page's address.</summary>
    public class AgencyPageExtensionColl : BusinessCollection<AgencyPageExtension, AgencyPageExtension>
    {
        public string Page { get { return GetFilter<string>(); } set { SetFilter(value); } }
    }
}
