/*
 * Accepts every cell, null included, because IsValid never consults Regex; its message is just
 * "OK".
 */
namespace Evvetia.Integrations.AnswerValidators
{
    public class AnswerValidator0: AnswerValidator
    {
        protected override bool IsValid(string s)
        {
            return true;
        }

        public override string GetMessage()
        {
            return "OK";
        }
    }
}
