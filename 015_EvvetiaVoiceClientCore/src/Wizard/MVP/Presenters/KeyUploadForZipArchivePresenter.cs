/*
 * Drives the exam-day step where the access key for the EVVETIA is loaded from a file or entered
 * as a password. A key file is deserialized with IBSerializer into KeysDto and mapped to
 * PasswordData with AutoMapper. It is then checked against the exam date and, for waves up to 90,
 * the auditorium region, and saved through View_SavePasswordData, which refreshes the status shown
 * in the view. The auditorium code can be edited while no EVVETIA has been started; a change is
 * saved and flagged so that TryToNext reinitializes the exam recorder with the updated info. For a
 * reserve auditorium, TryToNext writes a generated activation code before the base navigation
 * check.
 */
using System;
using System.IO;

using Evvetia.Serializer.Serializer;
using Evvetia.Voice.Client.Core.Core.Common;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource;

using AutoMapper;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Crypto.Domain;
using Evvetia.Crypto.Infrastructure;
using Evvetia.Crypto.PasswordKeyServices.Execptions;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Extension;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class KeyUploadForZipArchivePresenter : WizardPresenterBase<IKeyUploadForZipArchiveView>
    {
        private readonly IBSerializer _serializer;
        private readonly IMapper _mapper;
        /// <summary>
        /// Set by ViewOnOnAuditoriumCodeChanged when the code actually differs; read only in
        /// TryToNext.
        /// </summary>
        private bool _auditoriumChanged;

        /// <inheritdoc />
        public override string StepName
        {
            get { return "Загрузка ключа доступа к КИМ"; }
        }
        /// <inheritdoc />
        public override string Description
        {
            get { return "Действие выполняется в день экзамена. Загрузите ключ доступа к КИМ или введите пароль доступа КИМ"; }
        }

        /// <inheritdoc />
        public override bool HidePanelButton
        {
            get { return false; }
        }

        public override bool IsStepCompleted
        {
            get { return StepCompleted(); }
        }

        private bool StepCompleted()
        {
            return false;
        }

        public override bool TryToNext()
        {
            // для резервного КИМ генерим случайный код
            var ei = Core.Loggers.Events.GetAuditoriumInfo();
            // The activation code is replaced and saved only when the generated value differs from
            // the stored one, so repeated Next presses with the same code do not rewrite the
            // auditorium info.
            if (ei.AuditoriumInfo.IsReserve)
            {
                var validationGenerateEndKey = AutofacBuilder.Get<IActivationCodeImpl>().GenerateActivationCode();
                if (ei.ActivationCode != validationGenerateEndKey)
                {
                    // генерим код и записываем его
                    ei.ActivationCode = validationGenerateEndKey;
                    Core.Loggers.Events.SaveAuditoriumInfo(ei);
                }
            }

            // The recorder is reinitialized only when the base check allows moving on and the
            // auditorium was changed in this presenter.
            var result = base.TryToNext();
            if (result && _auditoriumChanged)
            {
                var configurator = AutofacBuilder.Get<IExamRecorderImpl>();
                // Receives the same auditorium info instance that may have just had its activation
                // code updated.
                configurator.Initialize(ei);
            }
            return result;
        }

        public KeyUploadForZipArchivePresenter(IVoiceDatasourceService datasource, ILogger logger, IKeyUploadForZipArchiveView form, IBSerializer serializer, IMapper mapper) : base(datasource, logger, form, WizardType.TechSpec)
        {
            _serializer = serializer;
            _mapper = mapper;
            View.SaveKeyData += View_SaveKeyData;
            View.SavePasswordData += View_SavePasswordData;
            View.OnAuditoriumCodeChanged += ViewOnOnAuditoriumCodeChanged;
        }

        /// <summary>
        /// Saves the password data, redraws the key status and revalidates the form.
        /// </summary>
        void View_SavePasswordData(PasswordData passwordData)
        {
            Core.Loggers.Events.SavePasswordEvvetia(passwordData);
            RefreshPasswordData();
            View.ValidateForm(false);
        }

        void View_SaveKeyData(string keyFileName)
        {
            // Read before the file is opened, so CheckKey compares against the saved exam date,
            // wave and region.
            var ei = Core.Loggers.Events.GetAuditoriumInfo();
            PasswordData passwordData = null;
            try
            {
                #region загрузка файла ключей

                // чтение файла ключей
                using (var reader = new FileStream(keyFileName, FileMode.Open, FileAccess.Read))
                {
                    // Any failure while opening or deserializing the file falls through to the
                    // generic catch, which reports ErrorLoadKeyFile.
                    var kd = _serializer.Deserialize<KeysDto>(reader);

                    passwordData = _mapper.Map<PasswordData>(kd);
                    // Only the file name part is displayed later, but the full path is stored.
                    passwordData.FileName = keyFileName;

                    // проверка
                    CheckKey(ei, passwordData);
                    // Reached only when CheckKey does not throw, so a rejected key is never saved;
                    // the using block still closes the file on either path.
                    View_SavePasswordData(passwordData);
                }

                #endregion
            }
            catch (KeyPasswordLoadException ex)
            {
                var messageText = ex.ValidatorMessage.GetDescription();
                var text = new System.Text.StringBuilder();
                text.AppendLine("Ключ доступа к КИМ не загружен: " + Path.GetFileName(keyFileName));
                // The null-conditional lookups let this message be built even when mapping yielded
                // no data; a null value formats as an empty string.
                text.AppendLine(string.Format("Дата экзамена: {0:dd.MM.yyyy}", passwordData?.ExamDate));
                text.AppendLine(string.Format("Код региона: {0:00}", passwordData?.RegionCode));
                text.AppendLine(string.Format("Дата и время формирования ключа: {0:dd.MM.yyyy HH:mm:ss}", passwordData?.CreateDate));
                text.AppendLine(EvvetiaValidatorMessage.GetByCode(ex.ValidatorMessage));
                View.SetKeyUploadState(ImageType.Bad, text.ToString());
            }
            catch (Exception)
            {
                var text = "Ключ доступа к КИМ не загружен: " + Path.GetFileName(keyFileName) + "\n" + EvvetiaValidatorMessage.GetByCode(ValidatorMessageTypes.ErrorLoadKeyFile);
                View.SetKeyUploadState(ImageType.Bad, text);
            }
        }

        public override void DisplayStep()
        {
            // The auditorium info fills the auditorium controls.
            var ei = Core.Loggers.Events.GetAuditoriumInfo();
            View.RefreshAuditorium(ei);
            // The auditorium can be edited only before any EVVETIA has been started for this exam.
            View.SetAuditoriumEnable(ei != null && !ei.ExistStartEvvetiaInfo);
            // Refreshed before the base display so the key status is current when the step
            // appears.
            RefreshPasswordData();
            base.DisplayStep();
        }

        private void RefreshPasswordData()
        {
            var passwordData = Core.Loggers.Events.GetPasswordEvvetia();
            // Three states are shown: no key yet (warning), a manually entered password, or a
            // loaded key file with its details.
            if (passwordData == null)
            {
                View.SetKeyUploadState(ImageType.Warning, "Загрузите ключ доступа к КИМ");
            }
            else
            {
                if (passwordData.IsManual)
                {
                    View.SetKeyUploadState(ImageType.Good, "Пароль доступа к КИМ сохранен");
                }
                else
                {
                    var text = new System.Text.StringBuilder();
                    // Path.GetFileName strips the directory, so only the file name appears.
                    text.AppendLine("Ключ доступа к КИМ загружен: " + Path.GetFileName(passwordData.FileName));
                    text.AppendLine(string.Format("Дата экзамена: {0:dd.MM.yyyy}", passwordData.ExamDate));
                    text.AppendLine(string.Format("Код региона: {0:00}", passwordData.RegionCode));
                    text.AppendLine(string.Format("Дата и время формирования ключа: {0:dd.MM.yyyy HH:mm:ss}", passwordData.CreateDate));
                    View.SetKeyUploadState(ImageType.Good, text.ToString());
                }
            }
        }

        private void ViewOnOnAuditoriumCodeChanged(int auditoriumCode)
        {
            var ei = Core.Loggers.Events.GetAuditoriumInfo();
            // Nothing is saved or flagged when the same code is chosen again.
            if (ei.AuditoriumInfo.AuditoriumCode != auditoriumCode)
            {
                _auditoriumChanged = true;
                ei.AuditoriumInfo.AuditoriumCode = auditoriumCode;
                Core.Loggers.Events.SaveAuditoriumInfo(ei);
                // The code is padded to four digits in the log, so 42 is written as 0042.
                Logger.LoggerState(
                    this,
                    "",
                    true,
                    "Изменен номер аудитории на  " + auditoriumCode.ToString("0000"));
            }
        }

        #region Проверка парольных ключей

        /// <summary>
        /// Each failed check throws KeyPasswordLoadException with its own validator message type,
        /// which View_SaveKeyData turns into the text shown to the user.
        /// </summary>
        private void CheckKey(ExamInfo ei, PasswordData passwordData)
        {
            // проверить, что пакет открывается текущим КИМ и что для текущей даты

            if (passwordData == null)
            {
                // файл не читается
                throw new KeyPasswordLoadException(ValidatorMessageTypes.FileNotRead);
            }

            // Only the date parts are compared, so a key for the exam day matches whatever time of
            // day is stored on either side.
            if (ei.ExamDateDate.Date != passwordData.ExamDate.Date)
            {
                // не совпадает дата экзамена
                throw new KeyPasswordLoadException(ValidatorMessageTypes.IncorrctExamDatePassWordKey);
            }

            // если это волна до 90 то аудитория должна принадлежит региону ключа
            if (ei.WaveCode <= 90)
            {
                // With WaveCode 91 or higher this check is skipped and a key from any region is
                // accepted.
                if (ei.AuditoriumInfo.RegionCode != passwordData.RegionCode)
                {
                    // не совпадает регион
                    throw new KeyPasswordLoadException(ValidatorMessageTypes.IncorrectInRegionPasswordKey);
                }
            }
        }

        #endregion
    }
}
