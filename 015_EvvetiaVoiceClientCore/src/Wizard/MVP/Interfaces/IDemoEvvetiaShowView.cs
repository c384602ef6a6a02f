using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    /// <summary>
    /// Интерфейс вывода демонстрационного КИМа
    /// </summary>
    public interface IDemoEvvetiaShowView : IWizardView
    {
        /// <summary>
        /// Показать страницу 
        /// </summary>
        /// <param name="pdfDocument"></param>
        void ShowPage(byte[] pdfDocument);
        /// <summary>
        /// Установить номер страницы 
        /// </summary>
        /// <param name="pageNum"></param>
        /// <param name="pageCount"></param>
        void SetPagesTitle(int pageNum, int pageCount);
        /// <summary>
        /// Действие возврата к предыдущему окну
        /// </summary>
		Action OnPreviosWindow { get; set; }
        /// <summary>
        /// Clears the page shown.
        /// </summary>
        void Clear();
    }
}
