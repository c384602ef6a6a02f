/*
 * Background melody step: melodies are added as byte arrays, OnComplete passes an int and a float,
 * and OnVolume passes a float.
 */
using System;
using System.Windows.Forms;
using Evvetia.Voice.Client.Core.Wizard.Base;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IBackGroundMusicView : IWizardView
    {
        void ClearMelody();

        void AddMelody(byte[] melody);

        void ClearSelection();

        event Action<int, float> OnComplete;
        event Action<float> OnVolume;
    }
}
