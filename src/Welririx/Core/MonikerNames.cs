namespace Welririx.Core
{
    /// <summary>Names taken from monikers, written on a moniker as applets do: Moniker.GetCompName(moniker).</summary>
    public static class MonikerNames
    {
        /// <summary>The component name of a moniker, its class name: "Welririx.CRM.ServiceRequest" gives "ServiceRequest".</summary>
        public static string GetCompName(this string moniker, string componentMoniker)
        {
            return componentMoniker.Substring(componentMoniker.LastIndexOf('.') + 1);
        }
    }
}
