// Stand-in for the licence server, which is not part of this program and cannot be had here.
// It refuses every product, so the branches that a licence opens stay closed in runs and tests.
namespace Welririx.License
{
    public static class LicenseServer
    {
        /// <summary>Whether the site's licence covers the product: never, from this stand-in.</summary>
        public static bool HasPurchased(string product)
        {
            return false;
        }
    }
}
