namespace Welririx.Core
{
    /// <summary>The program's strings (App_Data/Strings.txt), as the applets ask for them.</summary>
    public class StringResources
    {
        public string LoadLocalString(string key, object owner)
        {
            return LocalStrings.Load(key);
        }

        public string LoadLocalString(string key, object owner, params object[] args)
        {
            return LocalStrings.Load(key, args);
        }

        /// <summary>Puts the text of a key, with the arguments put in, into text.</summary>
        public Result LoadLocalString(ref string text, object owner, string key, params object[] args)
        {
            text = LocalStrings.Load(key, args);
            return Result.Success;
        }
    }
}
