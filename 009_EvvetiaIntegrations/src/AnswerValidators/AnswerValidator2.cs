/*
 * Allows digits and the minus sign in any position and count, so "-12" and "1-2" both pass while
 * "1.5" fails.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator2: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^\d\-]");

        public override string GetMessage()
        {
            return string.Format(_message, "цифры, минус");
        }
    }
}
