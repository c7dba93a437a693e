using System;

namespace Welririx.Core.Exceptions
{
    /// <summary>An exception of the program that can be told as a Result.</summary>
    public abstract class WelririxAppException : Exception
    {
        protected WelririxAppException(string message) : base(message) { }

        public abstract Result AsResult { get; }
    }
}
