namespace Welririx.Core.Business
{
    /// <summary>The user whom components work for.</summary>
    public interface IUser
    {
        string Name { get; }

        bool HasAccess(long accessID);
    }
}
