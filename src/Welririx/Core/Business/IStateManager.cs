namespace Welririx.Core.Business
{
    /// <summary>Something that knows whether it changed since it was loaded.</summary>
    public interface IStateManager
    {
        /// <summary>Marks it unchanged.</summary>
        void SetClean();
    }
}
