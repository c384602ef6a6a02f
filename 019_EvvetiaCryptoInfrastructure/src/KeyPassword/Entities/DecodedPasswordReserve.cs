namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    /// <summary>
    /// A reserve record gives a workstation position a count and a starting EVVETIA number.
    /// </summary>
    public class DecodedPasswordReserve : DecodedPasswordItems, IDecodedPasswordPosition
    {
        public DecodedPasswordReserve()
        {
            PasswordType = PasswordType.Reserve;
        }

        public int ComputerPosition { get; set; }

        public int EvvetiaNumbersCount { get; set; }

        public long FirstEvvetiaNumber { get; set; }
    }
}
