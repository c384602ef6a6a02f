/*
 * Items nested inside the answer-recording protocol: a Participant holds its timings, audio
 * settings and Record list, a Record describes one answer recording, and a ReservePack holds a
 * loaded package's name and load time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Evvetia.ProtocolEntities.Items
{
    /// <summary>
    /// Участник в протоколе станции записи ответов
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Participant
    {
        [DataMember] public string EvvetiaNumber { get; set; }
        /// <summary>
        /// RecordCount is stored apart from Records, and nothing here keeps the two equal.
        /// </summary>
        [DataMember] public int RecordCount { get; set; }
        [DataMember] public DateTime DateTimeInputRegisterNumber { get; set; }
        [DataMember] public DateTime DateTimeBeginExam { get; set; }
        [DataMember] public DateTime DateTimeCompleteExam { get; set; }
        [DataMember] public string DeviceAudio { get; set; }
        [DataMember] public bool IsSaveDrive { get; set; }
        [DataMember] public int Melody { get; set; }
        [DataMember] public float VolumeEvvetia { get; set; }
        [DataMember] public float VolumeMelody { get; set; }
        /// <summary>
        /// Starts as an empty list so records can be added without a null check.
        /// </summary>
        [DataMember] public List<Record> Records { get; set; } = new List<Record>();
    }

    /// <summary>
    /// Запись ответа участника
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Record
    {
        [DataMember] public string Number { get; set; }
        [DataMember] public DateTime StartRecord { get; set; }
        /// <summary>
        /// Duration is a string, not a TimeSpan, so its format is whatever the writer chose.
        /// </summary>
        [DataMember] public string Duration { get; set; }
        [DataMember] public bool IsFail { get; set; }
    }

    /// <summary>
    /// Пакет с копией электронного носителя, загруженный на станцию
    /// </summary>
    [DataContract, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ReservePack
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public DateTime LoadDate { get; set; }
    }
}
