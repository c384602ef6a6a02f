using Evvetia.Extension;
using Evvetia.ValidationMessage.Enums;

namespace Evvetia.ValidationMessage
{
    /// <summary>
    /// The message of a check by its code: its text and how it ends the check (100 is success, 901
    /// a warning that the key is not loaded, 903 information, the rest errors).
    /// </summary>
    public class EvvetiaValidatorMessage
    {
        private EvvetiaValidatorMessage(ValidatorMessageTypes messageType)
        {
            MessageType = messageType;
            Message = messageType.GetDescription();
            switch ((int)messageType)
            {
                case 100:
                    CheckResult = CheckRuleResult.Ok;
                    break;
                case 901:
                    CheckResult = CheckRuleResult.Warning;
                    break;
                case 903:
                    CheckResult = CheckRuleResult.Info;
                    break;
                default:
                    CheckResult = CheckRuleResult.Bad;
                    break;
            }
        }

        public ValidatorMessageTypes MessageType { get; }

        public CheckRuleResult CheckResult { get; }

        public string Message { get; }

        public int Code => (int)MessageType;

        public static EvvetiaValidatorMessage GetByCode(int code) => new EvvetiaValidatorMessage((ValidatorMessageTypes)code);

        public static EvvetiaValidatorMessage GetByCode(ValidatorMessageTypes messageType) => new EvvetiaValidatorMessage(messageType);

        public override string ToString() => $"{Code}. {Message}";

        public static implicit operator string(EvvetiaValidatorMessage message) => message?.ToString();
    }
}
