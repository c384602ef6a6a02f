/*
 * Deletes an exam and everything kept for it: the reserve-package log entry, the package in the
 * full package manager, the recorder's data, the stored EVVETIA rows, the exam row and the exam's
 * test folder. Database rows are matched by ExamGlobalId, so the passed object only needs that id
 * to reach the stored rows.
 */
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using Evvetia.Print.PdfHelper;
using Evvetia.Voice.Client.Core.Core.Extensions;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using System.IO;

namespace Evvetia.Voice.Client.Core.Services
{
    public class ExamService : IExamService, IAutoRegystry<IExamService>
    {
        private readonly IExamRecorderImpl _examRecorderImpl;
        private readonly IVoiceDatasourceService _datasource;

        public ExamService(IExamRecorderImpl examRecorderImpl, IVoiceDatasourceService datasource)
        {
            _examRecorderImpl = examRecorderImpl;
            _datasource = datasource;
        }

        public void DeleteExam(ExamInfo examInfo)
        {
            ReservePackage reservePackage = examInfo.GetReservePackage();
            if (reservePackage != null)
                Core.Loggers.Events.RemovePackage(reservePackage);
            VoiceApplicationContainer.Instance.FullPackageManager.RemovePackage(examInfo, true);
            _examRecorderImpl.Delete(examInfo);

            // The exam row is reloaded by global id, so the row deleted below is the stored one;
            // if none is found, the exam-row and folder steps are skipped.
            ExamInfo exam = _datasource.Get<ExamInfo>(x => x.ExamGlobalId == examInfo.ExamGlobalId);

            // Every EVVETIA row of the exam is removed, even when no exam row is found.
            foreach (var item in _datasource.GetAll<EvvetiaInfo>(x => x.ExamGlobalId == examInfo.ExamGlobalId))
            {
                _datasource.Delete<EvvetiaInfo>(item);
            }


            if (exam != null)
            {
                _datasource.Delete<ExamInfo>(exam);
                // The folder name joins the exam's current date text, subject code and wave code
                // with hyphens.
                string examPath = $"{exam.CurrentDateExam()}-{exam.SubjectCode.SubjectCode}-{exam.WaveCode}";
                if (Directory.Exists(Path.Combine(_examRecorderImpl.TestFolder, examPath)))
                    Directory.Delete(Path.Combine(_examRecorderImpl.TestFolder, examPath), true);
            }
        }
    }
}
