namespace Welririx.Core.AccessControl
{
    /// <summary>A user whose access the application checks.</summary>
    public interface IAccessUser
    {
        string Name { get; }

        bool HasAccess(long accessID);
    }
}
