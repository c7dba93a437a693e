using System;
using System.Linq;

namespace Welririx.Billing
{
    /// <summary>A code held in a text column of a component; its description comes from the table CodeDescription.</summary>
    public class CodeValue
    {
        private readonly string m_Kind;
        private readonly Func<string> m_Get;
        private readonly Action<string> m_Set;

        public CodeValue(string kind, Func<string> get, Action<string> set)
        {
            m_Kind = kind;
            m_Get = get;
            m_Set = set;
        }

        public string Code
        {
            get { return m_Get(); }
            set { m_Set(value); }
        }

        /// <summary>The description of the code for its kind, or "" when the code has none.</summary>
        public string Description
        {
            get
            {
                CodeDescriptionCollection codes = new CodeDescriptionCollection { Kind = m_Kind, Code = Code };
                if (Code.Length > 0)
                    codes.Load();
                return codes.Count > 0 ? codes.First().Description : "";
            }
        }

        public override string ToString()
        {
            return Code;
        }
    }
}
