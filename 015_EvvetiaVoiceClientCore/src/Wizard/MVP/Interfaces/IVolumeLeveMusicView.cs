/*
 * Same as the background music view, except that OnComplete passes only a float, with no int.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IVolumeLeveMusicView : IWizardView
    {
        void ClearMelody();

        void AddMelody(byte[] melody);

        void ClearSelection();

        event Action<float> OnComplete;
        event Action<float> OnVolume;
    }
}
