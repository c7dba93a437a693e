/*
 * Wraps a failed Result in an exception: its message is the result's joined descriptions, and
 * AsResult gives back the same Result.
 */
using System;

namespace Welririx.Core
{
    /// <summary>An exception that carries a failed Result.</summary>
    public class ResultException : Exceptions.WelririxAppException
    {
        public Result Result { get; private set; }

        public ResultException(Result result) : base(result.ToString())
        {
            Result = result;
        }

        public override Result AsResult
        {
            get { return Result; }
        }
    }
}
