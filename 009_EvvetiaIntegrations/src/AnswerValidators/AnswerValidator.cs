/*
 * Checks every cell of an answer grid against a per-type whitelist. GetValidator picks the
 * subclass for a ValidationAnswerType, CheckAnswer runs each cell through IsValid, and GetMessage
 * gives the rejection text.
 */
namespace Evvetia.Integrations.AnswerValidators
{
    using System.Text.RegularExpressions;
    using Evvetia.Integrations.DataService;
    using Enums;

    public abstract class AnswerValidator
    {
        /// <summary>
        /// Subclasses fill {0} with their list of allowed characters.
        /// </summary>
        protected string _message = "Введённый ответ не соответствует допустимым символам задания.\nДопустимые символы: {0}.";

        public abstract string GetMessage();

        /// <summary>
        /// Values outside Gia11_1 to Gia11_8, including the enum default 0, get AnswerValidator0,
        /// which accepts everything.
        /// </summary>
        public static AnswerValidator GetValidator(ValidationAnswerType type)
        {
            switch (type)
            {
                case ValidationAnswerType.Gia11_1:
                    return new AnswerValidator1();
                case ValidationAnswerType.Gia11_2:
                    return new AnswerValidator2();
                case ValidationAnswerType.Gia11_3:
                    return new AnswerValidator3();
                case ValidationAnswerType.Gia11_4:
                    return new AnswerValidator4();
                case ValidationAnswerType.Gia11_5:
                    return new AnswerValidator5();
                case ValidationAnswerType.Gia11_6:
                    return new AnswerValidator6();
                case ValidationAnswerType.Gia11_7:
                    return new AnswerValidator7();
                case ValidationAnswerType.Gia11_8:
                    return new AnswerValidator8();
                default:
                     return new AnswerValidator0();
            }
        }

        /// <summary>
        /// Has no value in this class, so a subclass must override either this property or IsValid.
        /// </summary>
        protected virtual Regex Regex { get; }

        /// <summary>
        /// The Regex matches a forbidden character, so any match rejects the cell. With [\D], "12"
        /// passes, "1a" fails and an empty string passes; a null cell throws from Regex.IsMatch.
        /// </summary>
        protected virtual bool IsValid(string s)
        {
            if (Regex.IsMatch(s)) return false;
            return true;
        }

        /// <summary>
        /// Returns false at the first bad cell. A grid with a zero dimension has no cells and
        /// returns true.
        /// </summary>
        public bool CheckAnswer(string[,] a)
        {
            for (var i = 0; i < a.GetLength(0); i++)
            {
                for (var j = 0; j < a.GetLength(1); j++)
                {
                    if (!IsValid(a[i, j]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
