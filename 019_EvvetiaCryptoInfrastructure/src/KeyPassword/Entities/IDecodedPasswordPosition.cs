using System.ComponentModel;

namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    /// <summary>
    /// The aliases share values and Description letters, so looking up a Description by value gives
    /// the same letter whichever member name is found.
    /// </summary>
    public enum PasswordType
    {
        [Description("П")]
        Password = 0,

        [Description("О")]
        Distribution = 1,

        [Description("Р")]
        Reserve = 2,

        /// <summary>
        /// Names the key password checks (002) use: the subject password, the position
        /// distribution and the reserve station; the same codes, whichever name ToString gives.
        /// </summary>
        [Description("П")]
        Subject = Password,
        [Description("О")]
        Position = Distribution,
        [Description("Р")]
        IP = Reserve
    }

    public interface IDecodedPasswordPosition
    {
        PasswordType PasswordType { get; }

        int SubjectCode { get; set; }

        int ComputerPosition { get; set; }

        int EvvetiaNumbersCount { get; set; }
    }
}
