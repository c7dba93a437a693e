namespace Welririx.Core
{
    /// <summary>The application's services: its configuration.</summary>
    public static class ServerApplication
    {
        private static readonly ConfigContext s_ConfigContext = new ConfigContext();

        public static ConfigContext ConfigContext
        {
            get { return s_ConfigContext; }
        }
    }
}
