namespace Welririx.UI.Web.Controls
{
    /// <summary>A user's settings of a dashboard item: its title and how often it refreshes (minutes).</summary>
    public class MyWelririxItemUserConfig
    {
        public string Title { get; set; }
        public int RefreshRate { get; set; }
    }
}
