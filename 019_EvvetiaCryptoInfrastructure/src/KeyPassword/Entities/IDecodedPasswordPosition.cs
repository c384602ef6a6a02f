using System.ComponentModel;

namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    public enum PasswordType
    {
        [Description("П")]
        Password = 0,

        [Description("О")]
        Distribution = 1,

        [Description("Р")]
        Reserve = 2
    }

    public interface IDecodedPasswordPosition
    {
        PasswordType PasswordType { get; }

        int SubjectCode { get; set; }

        int ComputerPosition { get; set; }

        int EvvetiaNumbersCount { get; set; }
    }
}
