/*
 * Wizard page for loading the key that decrypts exam materials, either from a chosen file or by
 * password, and for entering the auditorium number on a reserve station. A file load runs inside
 * Processor.RunProcess: IsFullPackageOk checks the internet package, then Upload passes the file
 * bytes to AppConfigContainer.SetKey. A password load clears the current key, runs the same check
 * on a Task, then raises OnCheckPassword. RefreshKeyUploadStatus rebuilds the status rows in
 * _flpMain from AppConfigContainer and marks the step done through ValidateForm(false). EndProcess
 * triggers that refresh after each process, and auditorium changes reach subscribers through
 * OnAuditoriumCodeChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Files.Core;
using Evvetia.Common.Extensions;
using Evvetia.ValidationMessage;
using Evvetia.ValidationMessage.Enums;
using Loggers = Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Processor = Evvetia.Voice.Client.Core.Core.Common.Processor;
using UIUtility = Evvetia.Voice.Client.Core.Core.Common.UIUtility;
using VoiceApplicationContainer = Evvetia.Voice.Client.Core.Wizard.Configuration.VoiceApplicationContainer;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Wizard.Base;
namespace Evvetia.Voice.Client.Core.Wizard.View
{
	/// <summary>
	/// Представление формы загрузки ключа доступа к ЭМ
	/// </summary>
	public partial class KeyUploadView : WizardViewBase, IKeyUploadView
	{
		private string _keyFileName;

		public KeyUploadView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Событие обработки алгоритма
		/// </summary>
		public event Action<string> CheckKey;

		public event Action Next;

		/// <summary>
		/// A non-reserve auditorium returns its stored code. A reserve one returns the text box
		/// value, so a box showing 0012 gives 12. With no auditorium info the result is 0, which
		/// ValidateForm rejects.
		/// </summary>
		public int GetAuditoriumCode()
		{
			var examInfo = Loggers.Events.GetAuditoriumInfo();
			if (examInfo != null && examInfo.AuditoriumInfo != null)
			{
				if (!examInfo.AuditoriumInfo.IsReserve)
				{
					return examInfo.AuditoriumInfo.AuditoriumCode;
				}
				return tb_AuditoriumCode.Value;
			}
			return 0;
		}

		/// <summary>
		/// Валидация формы
		/// </summary>
		/// <param name="showMessages"></param>
		/// <returns></returns>
		public override bool ValidateForm(bool showMessages)
		{
			// Validation runs in three stages: missing key or stored code, then the region
			// question, then the effective auditorium code. Each stage can return false before the
			// next one runs.
			var message = new System.Text.StringBuilder();

			if (AppConfigContainer.IsKeyToDecryptEvvetiaLoad() == global::Evvetia.Crypto.Interfaces.KeyLoadStatus.Empty)
				message.Append("Необходимо загрузить ключ доступа к ЭМ\n");

			var examInfo = Loggers.Events.GetAuditoriumInfo();
			// This check looks only at the stored code. A reserve station whose box is empty is
			// caught later by the GetAuditoriumCode check.
			if (examInfo != null && examInfo.AuditoriumInfo != null && examInfo.AuditoriumInfo.AuditoriumCode <= 0)
			{
				message.Append("Необходимо заполнить поле № аудитории\n");
			}
			if (message.Length > 0)
			{
				message.Insert(0, "Не все действия выполнены:\n\n");
				if (showMessages)
					MessageBox.Show(this, message.ToString(), "Ошибка заполнения формы", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// The wrong-region question is asked only when showMessages is true. With false, as in
			// RefreshKeyUploadStatus, a wrong-region key passes this stage.
			if (AppConfigContainer.GetErrors().Any(x => x.MessageType == ValidatorMessageTypes.WrongKeyRegion) && showMessages)
				if (MessageBox.Show("Использовать ключ доступа другого региона?", "Ключ доступа к ЭМ предназначен для другого региона", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					return false;
			
			if (GetAuditoriumCode() <= 0)
			{
				message.Append("Необходимо указать № аудитории\n");
				if (showMessages)
					MessageBox.Show(this, message.ToString(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		private void btn_KeyUpload_Click(object sender, EventArgs e)
		{
			Logger.Info(string.Format("Начало загрузки ключа"));

			openFileDialog.PrepareToKeyLoad();

			Logger.Info(string.Format("Получение списка дисков для загрузки ключа"));

			// Показываем диалог выбора файла и ждем нажатия пользователем кнопки Ок для дальнейшей работы
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{

				// The button stays disabled while the background work runs. It is re-enabled below
				// when the package check fails, and by EndProcess otherwise.
				btn_KeyUpload.Enabled = false;
				Processor.RunProcess(() =>
				{
					// When the check fails, BreakProcess ends the process and Upload is never
					// called.
					if (IsFullPackageOk())
					{
						Upload(openFileDialog.FileName);
					}
					else
					{
						btn_KeyUpload.Enabled = true;
						Processor.BreakProcess();
					}
				});
			}
		}

		/// <summary>
		/// The package is checked only when Loggers.Events.IsInternet() is true and no reserve
		/// package is set. In that case the metadata is read with hash checking on. isLoadKey
		/// changes only the wording of the failure row ("по паролю" is added when it is false). All
		/// control changes go through DoInvoke because this method is called from a Task.Run worker
		/// and from the RunProcess callback.
		/// </summary>
		private bool IsFullPackageOk(bool isLoadKey = true)
		{
			//Данная проверка нужна для станции ОЭ
			if (Loggers.Events.IsInternet())
			{
				global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
				{
					_flpMain.Controls.Clear();
					_flpMain.Controls.Add(UIUtility.CreateRowItem("Чтение интернет-пакета...", Color.Black, Enum.ImageType.Find));
				});

				var examInfo = Loggers.Events.GetAuditoriumInfo();
				Entities.Packages.FullPackageMetadata fullPackageMetadata = null;
				if (examInfo.ReservePackage == null)
				{
					using (var stream = new System.IO.FileStream(
														VoiceApplicationContainer.Instance.FullPackageManager.GetFullPackage(examInfo),
														System.IO.FileMode.Open,
														System.IO.FileAccess.Read))
					{
						fullPackageMetadata = CommonServiceLocator.ServiceLocator.Current.GetInstance<Creator.FullPackages.FullPackageSerialiser>().ReadFullPackageMetadata(stream,
							new Creator.FullPackages.FullPackageMetadataValidator
							{
								IgnoreHash = false,
							});
					}

					// A null metadata result counts as a damaged package. The row tells the user
					// to reload the package on the technical preparation page.
					if (fullPackageMetadata == null)
					{
						global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
						{
							_flpMain.Controls.Clear();
							var action = isLoadKey ? "" : " по паролю";
							_flpMain.Controls.Add(UIUtility.CreateRowItem($"Внимание! Невозможно выполнить загрузку ключа{action}, так как файл интернет-пакета поврежден. Перейдите на страницу технической подготовки и повторите загрузку интернет-пакета.", Color.Red, Enum.ImageType.Bad));
						});
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Загрузка ключа
		/// </summary>
		/// <param name="fileName"></param>
		private void Upload(string fileName)
		{
			Logger.Info(string.Format("Загрузка ключа по пути {0}", fileName));
			

			global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () => { 
				_flpMain.Controls.Clear();
				_flpMain.Controls.Add(UIUtility.CreateRowItem("Загрузка ключа ...", Color.Black, Enum.ImageType.Find));
			});

			// The worker pauses for half a second before the key is replaced, while the "Загрузка
			// ключа" row is on screen.
			System.Threading.Thread.Sleep(500);
			// Перезапись ключа
			
			global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
			{
				Logger.Info(string.Format("Начало перезаписи ключа"));

				// On success the text box is synced to the stored auditorium code. The change
				// event is raised only when the value actually differs.
				if (AppConfigContainer.SetKey(System.IO.File.ReadAllBytes(fileName), fileName))
				{
					Logger.LoggerState(
									this,
									string.Format("AppConfigContainer.SetKey({0}, {1})",
													string.Format("File.ReadAllBytes({0})", fileName),
													fileName),
									true, "Ключа доступа к ЭМ загружен.");

					var examInfo = Loggers.Events.GetAuditoriumInfo();
					if (examInfo != null && examInfo.AuditoriumInfo != null && tb_AuditoriumCode.Value != examInfo.AuditoriumInfo.AuditoriumCode)
					{
						tb_AuditoriumCode.Value = examInfo.AuditoriumInfo.AuditoriumCode;
						OnAuditoriumCodeChanged(tb_AuditoriumCode.Value);
					}
				}
				else
				{
					// Ошибка
					Logger.LoggerState(
									this,
									string.Format("AppConfigContainer.SetKey({0}, {1})",
													string.Format("File.ReadAllBytes({0})", fileName),
													fileName),
									false, "Ошибка загрузки ключа доступа к ЭМ.");
				}
			});
		}

		/// <summary>
		/// Создание ряда с результатом проверки
		/// </summary>
		private Control CreateRowItem(string message, Color color, CheckRuleResult result)
		{
			//Определим изображение, чтобы справа выводить визульное показание
			Enum.ImageType imageType = GetImageType(result);
			return UIUtility.CreateRowItem(message, color, imageType);
		}

		/// <summary>
		/// Any result not listed in the switch keeps the initial Bad image.
		/// </summary>
		private static Enum.ImageType GetImageType(CheckRuleResult result)
		{
			//Определим изображение, чтобы справа выводить визульное показание
			var imageType = Enum.ImageType.Bad;
			switch (result)
			{
				case CheckRuleResult.Bad:
					imageType = Enum.ImageType.Bad;
					break;
				case CheckRuleResult.Info:
					imageType = Enum.ImageType.Info;
					break;
				case CheckRuleResult.Warning:
					imageType = Enum.ImageType.Warning;
					break;
				case CheckRuleResult.Good:
					imageType = Enum.ImageType.Good;
					break;
			}
			return imageType;
		}

		public void RefreshKeyUploadStatus()
		{
			global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
			{
				// The key is refreshed first so that the errors and load status read below are
				// current.
				AppConfigContainer.RefreshKey();
				IEnumerable<EvvetiaValidatorMessage> errors = AppConfigContainer.GetErrors();
				_flpMain.Controls.Clear();
				if (AppConfigContainer.IsKeyToDecryptEvvetiaLoad() == global::Evvetia.Crypto.Interfaces.KeyLoadStatus.Empty)
				{
					string mes = string.Empty;
					// Key metadata is appended to the "not loaded" row only when some error other
					// than ActualDate or CrcError is present.
					if (errors.Any(x => x.MessageType != ValidatorMessageTypes.ActualDate && x.MessageType != ValidatorMessageTypes.CrcError))
					{
						mes = UIUtility.GetMessageKeyMetadata();
					}

					_flpMain.Controls.Add(UIUtility.CreateRowItem(
						$"Ключ доступа к ЭМ не загружен: {AppConfigContainer.GetKeyFileName()}{mes}",
						Color.Red, Enum.ImageType.Bad));
				}
				else if (AppConfigContainer.IsKeyToDecryptEvvetiaLoad() == global::Evvetia.Crypto.Interfaces.KeyLoadStatus.Success)
				{
					_flpMain.Controls.Add(UIUtility.CreateRowItem(
						$"Ключ доступа к ЭМ загружен: {AppConfigContainer.GetKeyFileName()}.{UIUtility.GetMessageKeyMetadata()}",
						Color.Black, Enum.ImageType.Good));
				}
				else if (AppConfigContainer.IsKeyToDecryptEvvetiaLoad() == global::Evvetia.Crypto.Interfaces.KeyLoadStatus.Password)
				{
					_flpMain.Controls.Add(UIUtility.CreateRowItem(
						$"Ключ по паролю загружен: {AppConfigContainer.GetKeyFileName()}",
						Color.Black, Enum.ImageType.Good));
				}
				// Every validator error gets its own row under the status row, with an image
				// picked by GetImageType.
				foreach (var error in errors)
				{
					_flpMain.Controls.Add(CreateRowItem($"{error}", Color.Red, error.CheckResult));
				}

				// The step is marked complete silently, with no message boxes.
				SetStepCompleted(ValidateForm(false));
			});
		}

		public override void StartProcess()
		{
			base.StartProcess();
			btn_KeyUpload.Enabled = false;
		}

		public override void EndProcess()
		{
			base.EndProcess();
			btn_KeyUpload.Enabled = true;
			RefreshKeyUploadStatus();
		}

		private void linkLabel1_Click(object sender, EventArgs e)
		{
			var fd = new OpenFileDialog();
			fd.DefaultExt = ".dat";
			fd.Filter = "Ключ доступа к ЭМ (.dat)|*.dat";
			// Показываем диалог выбора файла и ждем нажатия пользователем кнопки Ок для дальнейшей работы
			if (fd.ShowDialog() == DialogResult.OK)
			{
				// The existing key is cleared before the password check. After a failed check no
				// key remains loaded.
				AppConfigContainer.ClearKey();
				_flpMain.Controls.Clear();
				Task.Run(() =>
				{
					if (IsFullPackageOk(isLoadKey:false))
					{
						global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
						{
							// A null result from OnCheckPassword means success. A non-null result
							// shows the file name and the message as two red rows.
							var result = OnCheckPassword(fd.OpenFile().ReadFully(false), fd.FileName);
							if (result != null)
							{
								_flpMain.Controls.Clear();
								_flpMain.Controls.Add(CreateRowItem("Ключ доступа к ЭМ не загружен: " + System.IO.Path.GetFileName(fd.FileName),
									Color.Red, result.CheckResult));
								_flpMain.Controls.Add(CreateRowItem(result + "",
									Color.Red, result.CheckResult));
							}
						});
					}
				});
			}
		}

		/// <summary>
		/// The auditorium panel is shown only for a reserve auditorium. Its code is formatted to
		/// four digits, so 7 becomes "0007", matching the box's MaxLength of 4.
		/// </summary>
		public void RefreshAuditorium(ExamInfo examInfo)
		{
			global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
			{
				if (examInfo != null && examInfo.AuditoriumInfo != null)
				{
					if (examInfo.AuditoriumInfo.IsReserve)
					{
						pnlAuditorium.Visible = true;
						tb_AuditoriumCode.Text = examInfo.AuditoriumInfo.AuditoriumCode.ToString("0000");
					}
					else
					{
						pnlAuditorium.Visible = false;
					}
				}
				else
				{
					pnlAuditorium.Visible = false;
				}
			});
		}

		public void SetAuditoriumEnable(bool enable)
		{
			global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
			{
				tb_AuditoriumCode.Enabled = enable;
			}); 
		}

		public event Func<byte[], string, EvvetiaValidatorMessage> OnCheckPassword;

		/// <summary>
		/// The empty default handler lets the event be raised with no subscribers without a
		/// NullReferenceException.
		/// </summary>
		public event Action<int> OnAuditoriumCodeChanged = (a) => { };

		/// <summary>
		/// Validated fires after the box passes validation on losing focus. The value the user
		/// typed is then forwarded to subscribers.
		/// </summary>
		private void tb_AuditoriumCode_Validated(object sender, EventArgs e)
		{
			global::Evvetia.Common.Extensions.EnumExtensions.DoInvoke(this, () =>
			{
				OnAuditoriumCodeChanged(tb_AuditoriumCode.Value);
			}); 
		}
	}
}
