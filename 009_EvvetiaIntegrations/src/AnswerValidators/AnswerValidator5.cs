/*
 * Allows ASCII Latin letters and hyphens, so "ab-cd" passes and "ab cd" fails on the space.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator5: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^a-zA-Z\-]");

        public override string GetMessage()
        {
            return string.Format(_message, "латиница, дефисы");
        }
    }
}
