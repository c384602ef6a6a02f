namespace Evvetia.Common.Configurations
{
    public enum EncryptionType
    {
        None, Gost, Rsa,

        /// <summary>
        /// GOST on certificates of the 2012 standard: the Gost encryption of this build
        /// </summary>
        Gost2012 = Gost,

        Certificate,
        SoftwareKey
    }
    /// <summary>
    /// Both is the first member, so it is the default value.
    /// </summary>
    public enum UiTechnology
    {
        Both, Ege, Oge,

        /// <summary>
        /// The interface of the Ege station, which the program names by its kind
        /// </summary>
        Wpf = Ege
    }
}
