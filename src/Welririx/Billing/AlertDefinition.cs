using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A kind of alert that can be raised on accounts or identities: its code and text.</summary>
    public class AlertDefinition : BusinessComponent, IAlertDefinition
    {
        public int AlertDefnKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string Code { get { return Get<string>(); } set { Set(value); } }

        public string Text { get { return Get<string>(); } set { Set(value); } }

        public AlertDefinitionType Type { get { return EnumColumn.Parse<AlertDefinitionType>(Get<string>()); } set { Set(value.ToString()); } }
    }
}
