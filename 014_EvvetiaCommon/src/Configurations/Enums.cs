namespace Evvetia.Common.Configurations
{
    public enum EncryptionType
    {
        None, Gost, Rsa
    }
    /// <summary>
    /// Both is the first member, so it is the default value.
    /// </summary>
    public enum UiTechnology
    {
        Both, Ege, Oge
    }
}
