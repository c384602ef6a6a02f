/*
 * Allows digits and whitespace. \s takes tabs and line breaks as well as spaces, so "1 2 3"
 * passes.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator8: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^\d\s]");

        public override string GetMessage()
        {
            return string.Format(_message, "цифры, пробел");
        }
    }
}
