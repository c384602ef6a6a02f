/*
 * Allows only digits: [\D] matches any non-digit, so "007" passes and "-7" fails.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator1: AnswerValidator
    {
        protected override Regex Regex { get; } = new Regex(@"[\D]");

        public override string GetMessage()
        {
            return string.Format(_message, "цифры");
        }
    }
}
