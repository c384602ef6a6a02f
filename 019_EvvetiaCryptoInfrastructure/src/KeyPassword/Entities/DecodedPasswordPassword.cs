/*
 * A decoded password record: a 15-character password and the first EVVETIA number, kept as a long.
 */
namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    public class DecodedPasswordPassword : DecodedPasswordItems
    {
        public DecodedPasswordPassword()
        {
            PasswordType = PasswordType.Password;
        }

        public string Password { get; set; }

        public long FirstEvvetiaNumber { get; set; }
    }
}
