/*
 * Shows modal error boxes about sound-hardware failures, all with the same caption and owned by
 * the application's window; callers use the single Instance. InvalidMicrophoneError also returns
 * its text for use without a box.
 */
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Services;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    /// <summary>
    /// Сообщения о сбоях аудиооборудования во время записи
    /// </summary>
    public class MessageManager
    {
        public static MessageManager Instance { get; } = new MessageManager();

        private const string Caption = "Ошибка устройства звукозаписи";

        public string InvalidMicrophoneError() => "Устройство записи (микрофон) не найдено или не подключено к рабочей станции.";

        public void InvalidMicrophone() => Show(InvalidMicrophoneError());

        public void InvalidMicrophoneExceprion() => Show("Обнаружен сбой во время тестовой записи: микрофон не подключен");

        public void InvalidPlayers() => Show("Устройство воспроизведения (наушники) не найдено. Работа станции записи невозможна, приложение будет закрыто.");

        public void InvalidErrorExam() => Show("Обнаружен сбой в работе аудиооборудования. Продолжение сдачи экзамена невозможно. Обратитесь к организатору в аудитории.");

        private static void Show(string message)
        {
            // Shown through AppManager.Instance.Invoke with Owner as the box's parent, so the box
            // is modal to that window.
            AppManager.Instance.Invoke(() => MessageBox.Show(AppManager.Instance.Owner, message, Caption,
                MessageBoxButtons.OK, MessageBoxIcon.Error));
        }
    }
}
