namespace Evvetia.Crypto.Infrastructure.KeyPassword.Entities
{
    /// <summary>
    /// A record of this type assigns EvvetiaNumbersCount numbers to one workstation position.
    /// </summary>
    public class DecodedPasswordDistribution : DecodedPasswordItems, IDecodedPasswordPosition
    {
        public DecodedPasswordDistribution()
        {
            PasswordType = PasswordType.Distribution;
        }

        public int ComputerPosition { get; set; }

        public int EvvetiaNumbersCount { get; set; }

        /// <summary>
        /// This value is not part of the encoded data. GetDistributionItem computes and sets it.
        /// </summary>
        public int SkipDelta { get; set; }
    }
}
