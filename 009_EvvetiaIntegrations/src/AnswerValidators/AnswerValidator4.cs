/*
 * Allows only ASCII Latin letters, so "Abc" passes while accented letters, digits and spaces are
 * rejected.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;

    public class AnswerValidator4: AnswerValidator
    {
        protected override Regex Regex => _regex;

        private Regex _regex = new Regex(@"[^a-zA-Z]");

        public override string GetMessage()
        {
            return string.Format(_message, "латиница");
        }
    }
}
