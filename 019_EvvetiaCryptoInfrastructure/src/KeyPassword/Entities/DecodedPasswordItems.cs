/*
 * Base of decoded records; each subclass constructor fixes PasswordType, and SubjectCode is shared
 * by all of them.
 */
namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    public abstract class DecodedPasswordItems
    {
        public PasswordType PasswordType { get; protected set; }

        public int SubjectCode { get; set; }
    }
}
