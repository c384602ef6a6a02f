/*
 * Serializable snapshot of client wizard settings, registered with the serializer under
 * Codes.ClientWizardMemento. A fresh instance has both scan flags on, DocumentSetupAndSettingId
 * off, the five id properties at 100 to 500, and AuditoriumCode at 0.
 */
using System;
using Evvetia.Common.Serializer;

namespace Evvetia.Voice.Client.Core.Wizard.ViewModel
{
    [Serializable]
    [SerializeType(Codes.ClientWizardMemento)]
    public sealed class ClientWizardMemento
    {
        public int AuditoriumCode { get; set; }
        public bool duaScan { get; set; } = true;
        public bool lpScan { get; set; } = true;
        public bool DocumentSetupAndSettingId { get; set; } = false;
        public int SurnameId { get; set; } = 100;
        public int NameId { get; set; } = 200;
        public int PatronymicId { get; set; } = 300;
        public int GenderId { get; set; } = 400;
        public int DateID { get; set; } = 500;

    }
}
