namespace Evvetia.Voice.Client.Core.Core.Entity
{
    /// <summary>
    /// Коды предметов для шифрования
    /// </summary>
    public enum SubjectCode
    {
        /// <summary>
        /// Английский язык
        /// </summary>
        En = 29,

        /// <summary>
        /// Немецкий язык
        /// </summary>
        Ge = 30,

        /// <summary>
        /// Французский язык
        /// </summary>
        Fr = 31,

        /// <summary>
        /// Испанский язык
        /// </summary>
        Es = 33
    }
}
