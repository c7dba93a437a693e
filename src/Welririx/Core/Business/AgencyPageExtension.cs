namespace Welririx.Core.Business
{
    /// <summary>A field that the agency added to a page: its caption, the component property it binds
    /// and the control of the page that holds it.</summary>
    public class AgencyPageExtension : BusinessComponent
    {
        public string Page { get { return Get<string>(); } set { Set(value); } }
        public string TabControl { get { return Get<string>(); } set { Set(value); } }
        public string Caption { get { return Get<string>(); } set { Set(value); } }
        public string Bind { get { return Get<string>(); } set { Set(value); } }
    }
}
