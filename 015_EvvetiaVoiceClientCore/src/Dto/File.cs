namespace Evvetia.Voice.Client.Core.Dto
{
    /// <summary>
    /// Base for AuidoFile and HeaderFile. Size is nullable, so readers must allow for no size.
    /// </summary>
    public class File
    {
        /// <summary>
        /// Номер компьютера
        /// </summary>
        public int ComputerNumber { get; set; }

        /// <summary>
        /// Имя фаила
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Полное имя фаила
        /// </summary>
        public string FullName { get; set; }
        
        /// <summary>
        /// Размер фаила
        /// </summary>
        public long? Size { get; set; }
    }
}
