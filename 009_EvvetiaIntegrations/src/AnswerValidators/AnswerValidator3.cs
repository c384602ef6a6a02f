/*
 * Allows digits, minus and comma, so "-1,5" passes while a point, as in "1.5", is rejected.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator3: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^\d\-\,]");

        public override string GetMessage()
        {
            return string.Format(_message, "цифры, минус, запятая");
        }
    }
}
