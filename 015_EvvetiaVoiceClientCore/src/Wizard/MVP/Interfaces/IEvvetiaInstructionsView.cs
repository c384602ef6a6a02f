/*
 * Instructions step that shows a document given as bytes, has an IsOvz flag and raises Next.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IEvvetiaInstructionsView : IWizardView
    {
        event Action Next;

        void ShowPage(byte[] document);

        bool IsOvz { get; set; }
    }
}
