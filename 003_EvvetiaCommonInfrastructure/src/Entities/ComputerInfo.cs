/*
 * Describes the machine a program runs on: processor, memory, OS, screen, logged-on user and
 * network cards. It is exchanged through both DataContractSerializer and protobuf-net, and
 * ToString renders it as a multi-line Russian report. The constructor seeds the computer name and
 * an empty network list, so only the other fields need filling. Values are stored as collected;
 * nothing here checks or converts them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using ProtoBuf;

namespace Evvetia.Common.Infrastructure.Entities
{
    [DataContract]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ComputerInfo
    {
        /// <summary>
        /// These defaults apply only when the constructor runs. A serializer that skips
        /// constructors leaves Networks and ComputerName at whatever the data supplies.
        /// </summary>
        public ComputerInfo()
        {
            this.Networks = new List<NetworkInfo>();
            // Environment.MachineName is the local machine's name, so an instance built on a
            // server describes the server until the field is overwritten.
            ComputerName = Environment.MachineName;
        }

        [DataMember]
        public string ComputerName { get; set; }

        [DataMember]
        public string Processor { get; set; }

        [DataMember]
        public string Cores { get; set; }

        /// <summary>
        /// Counts logical processors, while Cores holds the physical-core text; ToString prints
        /// both side by side.
        /// </summary>
        [DataMember]
        public int CoresOS { get; set; }

        [DataMember]
        public long MaxClockSpeed { get; set; }

        [DataMember]
        public long CurrentClockSpeed { get; set; }

        /// <summary>
        /// ToString labels this value in megabytes, so whoever fills it must supply megabytes.
        /// </summary>
        [DataMember]
        public double Memory { get; set; }

        [DataMember]
        public string Os { get; set; }

        [DataMember]
        public string Architecture { get; set; }

        [DataMember]
        public double PhysicalMemoryFree { get; set; }
        [DataMember]
        public int ScreenWidth { get; set; }
        [DataMember]
        public int ScreenHeight { get; set; }
        /// <summary>
        /// Computed from the two screen fields, so it is never stored. With ScreenWidth 1920 and
        /// ScreenHeight 1080 it reads "1920x1080". Having no DataMember attribute, it is also
        /// skipped by DataContractSerializer.
        /// </summary>
        [ProtoIgnore]
        public string Resolution => $"{ScreenWidth}x{ScreenHeight}";

        /// <summary>
        /// ToString loops over this list, so it is expected to be non-null whenever the report is
        /// built.
        /// </summary>
        [DataMember]
        public List<NetworkInfo> Networks { get; set; }

        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public bool IsAdminAccountType { get; set; }

        /// <summary>
        /// Маска из 32 букв которая свидетельствует о том, что есть доступ к
        ///     IsUAC_Enabled         => UAC.RUS                v
        ///     IsFDVDisable          => FDV.RUS                v        
        ///     IsFilterSecurity      => FLT.RUS              
        ///     IsUserPasswordNeed    => UPN.RUS
        ///     IsRemoteRegistryReady => REG.RUS  
        /// </summary>
        [DataMember]
        public string ComputerUniqHashMask { get; set; }

        /// <summary>
        /// Builds one line per field in a fixed order, then four lines (name, IP, status, speed)
        /// per network card. With two cards the report ends with eight network lines. Numbers use
        /// the current culture's default formatting.
        /// </summary>
        public override string ToString()
        {
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine($"Имя компьютера: {ComputerName}");
            strBuilder.AppendLine($"Имя пользователя: {UserName}");
            strBuilder.AppendLine($"Тип учетной записи: {(IsAdminAccountType ? "Администратор" : "Стандартный")}");
            strBuilder.AppendLine($"Процессор: {Processor}");
            strBuilder.AppendLine($"Кол-во физических ядер: {Cores}");
            strBuilder.AppendLine($"Кол-во ядер всего: {CoresOS}");
            strBuilder.AppendLine($"Текущая частота процессора: {CurrentClockSpeed} МГц, максимальная {MaxClockSpeed} МГц");
            strBuilder.AppendLine($"Оперативная память: {Memory} МБ.");
            strBuilder.AppendLine($"ОС: {Os} {Architecture}");
            strBuilder.AppendLine($"Физической памяти: {PhysicalMemoryFree} МБ.");
            strBuilder.AppendLine($"Экран: {ScreenWidth}x{ScreenHeight}");
            // Appended by concatenation, so a null mask leaves the label with nothing after it.
            strBuilder.AppendLine($"Проверка доступа к характеристикам: " + this.ComputerUniqHashMask);
            foreach (var networkInfo in Networks)
            {
                strBuilder.AppendLine($"Сетевая карта: {networkInfo.Name}");
                strBuilder.AppendLine($"IP: {networkInfo.Ip}");
                strBuilder.AppendLine($"Статус: {networkInfo.Status}");
                strBuilder.AppendLine($"Скорость: {networkInfo.Speed} Mbps.");
            }


            return strBuilder.ToString();
        }
    }
}
