namespace Welririx.Core.AccessControl
{
    /// <summary>A user whose access the application checks, as handed to the plug-ins of a screen.</summary>
    public interface IAccessUser
    {
    }
}
