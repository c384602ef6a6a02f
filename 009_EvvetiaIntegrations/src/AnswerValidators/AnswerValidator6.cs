/*
 * Allows Cyrillic letters in the ranges а–я and А–Я. The letters ё and Ё sit outside those Unicode
 * ranges and are rejected.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator6: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^а-яА-Я]");

        public override string GetMessage()
        {
            return string.Format(_message, "кириллица");
        }
    }
}
