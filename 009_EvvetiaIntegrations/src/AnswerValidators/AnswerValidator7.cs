/*
 * Allows Cyrillic letters а–я and А–Я plus hyphens, so a hyphenated Cyrillic word passes while a
 * space fails.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator7: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^а-яА-Я\-]");

        public override string GetMessage()
        {
            return string.Format(_message, "кириллица, дефисы");
        }
    }
}
