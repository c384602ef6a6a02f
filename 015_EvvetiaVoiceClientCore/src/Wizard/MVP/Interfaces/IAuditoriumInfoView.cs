/*
 * Step view where auditorium data is entered: region, source type, station, auditorium, reserve
 * flag, position, wave, subject and exam. A caller fills the lists with the Bind methods, pushes
 * stored values with the Set methods and reads the user's choices back with the Get methods.
 * Changes to the region and station codes are raised as events carrying the new int code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvetia.Common.StationLogic;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IAuditoriumInfoView : IWizardView
    {
        event Action<int> OnRegionCodeChanged;

        event Action<int> OnStationCodeChanged;

        void DisableExamSelection(bool disable);

        List<Wave> Waves { get; set; }
        IList<Subject> Subjects { get; set; }
        IList<Exam> Exams { get; set; }

        Dictionary<int, string> Regions { get; }

        void BindRegions(IList<Region> items);

        void BindWaves(IList<Wave> items);

        void BindSubjects(IList<Subject> items);

        void BindExams(IList<Exam> items);

        void SetRegionCode(int regionCode);

        /// <summary>
        /// source defaults to null, so a caller can set the region code without giving a
        /// SourceType.
        /// </summary>
        void SetSourceType(int regionCode, SourceType? source = null);

        void SetAuditoriumCode(int auditoriumCode);

        void SetIsReserve(bool isReserve);

        void SetPositionNumber(int positionNumber);

        void SetStationCode(int stationCode);

        void SetWave(int waveCode);

        void SetSubject(int subjectCode);

        void SetExam(int exanGlobalId);

        int GetRegionCode();

        SourceType GetSourceType();

        int GetStationCode();

        int GetAuditoriumCode();

        bool GetIsReserve();

        int GetPositionNumber();

        int GetWaveCode();

        string GetWaveName();

        int GetSubjectCode();

        string GetSubjectName();

        int GetExamGlobalId();

        string GetExamDate();
    }
}
