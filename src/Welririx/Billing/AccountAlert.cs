using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An alert raised on an account, with the text added to its definition's.</summary>
    public class AccountAlert : BusinessComponent, IAccountAlert
    {
        public int AccountAlertKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAlertDefinition AlertDefinition { get { return Ref<AlertDefinition>(); } set { SetRef(value); } }

        public string AccountAlertType { get { return Get<string>(); } set { Set(value); } }

        public string AppendedAlertText { get { return Get<string>(); } set { Set(value); } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }
    }
}
