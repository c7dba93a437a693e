namespace Welririx.Billing
{
    /// <summary>The kind of asset a service bills from; a metered kind has the same value as its asset.</summary>
    public enum ServiceDefinitionAssetType
    {
        Undefined = 0,
        Water = 1,
        WaterMeter = Water,
        Sewer = 2,
        SewerMeter = Sewer,
        Storm = 3,
        StormMeter = Storm
    }
}
