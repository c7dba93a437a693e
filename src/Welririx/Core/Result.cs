using System;
using System.Collections.Generic;
using System.Linq;

namespace Welririx.Core
{
    /// <summary>How bad the outcome of a call is; Error and above mean the call failed.</summary>
    public enum ResultSeverity
    {
        Success = 0,
        Info = 1,
        Information = 1,
        Alert = 2,
        Warning = 3,
        Stop = 4,
        Error = 5,
        Severe = 6,
        Critical = 7,
        Fatal = 8,
        Terminating = 9
    }

    /// <summary>
    /// The outcome of a call. Results are combined with +=; the combined result keeps every
    /// message and takes the worst severity.
    /// </summary>
    public class Result
    {
        /// <summary>Code of a result that found no data.</summary>
        public const long NoDataFound = -100;

        private readonly List<Result> m_Items = new List<Result>();

        private readonly long m_Code;
        private readonly string m_Description;
        private ResultSeverity m_Severity;

        public object Owner { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>The code of the worst message (of this result and all added to it).</summary>
        public long Code
        {
            get { Result worst = Worst; return worst != null ? worst.m_Code : m_Code; }
        }

        /// <summary>The description of the worst message.</summary>
        public string Description
        {
            get { Result worst = Worst; return worst != null ? worst.m_Description : m_Description; }
        }

        private Result Worst
        {
            get { return Messages.OrderByDescending(r => r.m_Severity).FirstOrDefault(); }
        }

        public Result() { }

        public Result(long code, ResultSeverity severity, string message)
            : this(null, code, severity, message, null) { }

        public Result(object owner, long code, ResultSeverity severity, string message)
            : this(owner, code, severity, message, null) { }

        public Result(long code, ResultSeverity severity, string message, Exception exception)
            : this(null, code, severity, message, exception) { }

        public Result(object owner, long code, ResultSeverity severity, string message, Exception exception)
        {
            Owner = owner;
            m_Code = code;
            m_Severity = severity;
            m_Description = message;
            Exception = exception;
        }

        /// <summary>A new successful result.</summary>
        public static Result Success
        {
            get { return new Result(); }
        }

        /// <summary>The worst severity of this result and all that were added to it.</summary>
        public ResultSeverity Severity
        {
            get { return Messages.Select(r => r.m_Severity).DefaultIfEmpty(ResultSeverity.Information).Max(); }
        }

        public bool IsSuccess
        {
            get { return Severity < ResultSeverity.Error; }
        }

        public bool HasFailed
        {
            get { return !IsSuccess; }
        }

        public bool IsNoDataFound
        {
            get { return Messages.Any(r => r.m_Code == NoDataFound); }
        }

        /// <summary>This result and every result added to it that carries a message or a severity.</summary>
        public IEnumerable<Result> Messages
        {
            get
            {
                if (m_Severity != ResultSeverity.Success || m_Description != null)
                    yield return this;
                foreach (Result item in m_Items)
                    foreach (Result inner in item.Messages)
                        yield return inner;
            }
        }

        public static Result operator +(Result left, Result right)
        {
            Result sum = new Result();
            if (left != null)
                sum.m_Items.Add(left);
            if (right != null)
                sum.m_Items.Add(right);
            return sum;
        }

        /// <summary>Throws when the result has failed.</summary>
        public Result Assert()
        {
            return Assert(null);
        }

        public Result Assert(string message)
        {
            if (HasFailed)
                throw new InvalidOperationException((message != null ? message + ": " : "") + ToString());
            return this;
        }

        public override string ToString()
        {
            return string.Join("; ", Messages.Where(r => r.m_Description != null).Select(r => r.m_Description));
        }
    }
}
