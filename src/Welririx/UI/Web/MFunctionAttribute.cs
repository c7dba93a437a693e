using System;

namespace Welririx.UI.Web
{
    /// <summary>Names an applet method as a function that a maintenance screen offers, with its parameters.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MFunctionAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Parameters { get; set; }
    }
}
