namespace Welririx.Core.Data.Mapping
{
    /// <summary>Which fields of the components a load is for: showing, reading, or the domain fields alone.</summary>
    public enum MappingScope
    {
        All,
        Display,
        ReadOnly,
        DomainFieldOnly
    }
}
