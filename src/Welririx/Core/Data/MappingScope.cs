namespace Welririx.Core.Data
{
    /// <summary>Which of a component's fields a load maps; every field is read here.</summary>
    public enum MappingScope
    {
        Display,
        ReadOnly,
        DomainFieldOnly
    }
}
