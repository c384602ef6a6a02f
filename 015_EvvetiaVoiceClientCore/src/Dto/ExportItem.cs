using System;

namespace Evvetia.Voice.Client.Core.Dto
{
    /// <summary>
    /// Сущность фаила загрузки
    /// </summary>
    public class ExportItem
    {
        /// <summary>
        /// Регион
        /// </summary>
        public int Region { get; set; }

        /// <summary>
        /// ППЭ
        /// </summary>
        public int Ppe { get; set; }

        /// <summary>
        /// День экзамена
        /// </summary>
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// Предмет
        /// </summary>
        public int Subject { get; set; }

        /// <summary>
        /// Имя фаила
        /// </summary>
        public string FileName { get; set; }
        
        /// <summary>
        /// Полное имя фаила
        /// </summary>
        public string FullFileName { get; set; }

        /// <summary>
        /// Указывает что сущность типа папка
        /// </summary>
        public bool IsDirectory { get; set; }
    }

    /// <summary>
    /// Сущность фаила озаимства бланков
    /// </summary>
    public class Blank : ExportItem
    {

    }

    /// <summary>
    /// Сущность фаила озаимства пакета загрузки
    /// </summary>
    public class Package : ExportItem
    {
        
    }

    /// <summary>
    /// Сущность фаила озаимства ТРБ (технической резервной книги).
    /// </summary>
    public class Trb : ExportItem
    {
        
    }
}
