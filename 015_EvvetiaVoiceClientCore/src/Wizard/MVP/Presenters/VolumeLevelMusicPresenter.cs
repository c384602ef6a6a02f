/*
 * Runs the full-screen step where the user sets the EVVETIA playback volume. When the view loads,
 * its melody list is cleared and filled with one sound resource, and each display clears the
 * selection. Completing the step stores the chosen volume in the current EVVETIA info. It then
 * writes two journal entries, the melody name and the volume from the background-melody
 * configuration, and advances the wizard.
 */
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Properties;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces;
using Evvetia.Voice.Client.Core.Wizard.View.RecordState;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public class VolumeLevelMusicPresenter : WizardPresenterBase<IVolumeLeveMusicView>
    {
        private readonly IBackGroundMelodyConfiguration _backGroundMelodyConfiguration;

        public VolumeLevelMusicPresenter(IVoiceDatasourceService datasource,IBackGroundMelodyConfiguration backGroundMelodyConfiguration, ILogger logger, IVolumeLeveMusicView form)
            : base(datasource, logger, form)
        {
            _backGroundMelodyConfiguration = backGroundMelodyConfiguration;
            View.OnViewLoad += View_OnViewLoad;
            View.OnComplete += View_OnComplete;
        }
        #region event

        /// <summary>
        /// Stores the chosen volume in the current EVVETIA info, journals the melody name and volume
        /// from the melody configuration, then advances.
        /// </summary>
        private void View_OnComplete(float evvetiaVolume)
        {
            var evvetiaInfo = Evvetia.Voice.Client.Core.Core.Loggers.Events.GetCurrentEvvetiaInfo();
            evvetiaInfo.EvvetiaVolume = evvetiaVolume;
            Evvetia.Voice.Client.Core.Core.Loggers.Events.SaveEvvetiaInfo(evvetiaInfo);
            Datasource.SaveJournal(ActionEnum.VOLUME_TYPE.Set(_backGroundMelodyConfiguration.Name));
            Datasource.SaveJournal(ActionEnum.VOLUME_LEVEL.Set(_backGroundMelodyConfiguration.EvvetiaVolume));
            ToNextStep();
        }
        #endregion

        /// <summary>
        /// Only clears the view's selection; base.DisplayStep is not called here.
        /// </summary>
        public override void DisplayStep()
        {
            View.ClearSelection();
        }

        /// <summary>
        /// Clearing first means a repeated load leaves exactly one entry, the SetEvvetiaVoice
        /// resource.
        /// </summary>
        private void View_OnViewLoad()
        {
            View.ClearMelody();
            Events.GetAuditoriumInfo();
            View.AddMelody(Properties.Resources.SetEvvetiaVoice);

        }

        public override string StepName => "Настройка уровня громкости";


        public override string Description => "Настройка уровня громкости";


        public override bool FinishPrintIsVisible => false;

        public override bool WizardButtonsIsVisible => false;

        public override bool WizardHeaderIsVisible => false;

        public override bool WizardBreadcumbIsVisible => false;

        public override bool ShowInFullScreenMode => true;
    }
}
