/*
 * Header of a wizard page: title, description, header colour and binding of exam info.
 */
using System.Drawing;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public interface IWizardHeader
    {
        string Title { get; set; }

        string Description { get; set; }

        void BindExamInfo();

        void SetColor(System.Drawing.Color color);
    }
}
