/*
 * Runs one answer recording per StartRecord call. StartRecord wires the recorder's events to this
 * object, starts the recording on a pool thread and journals the start. When the recorder reports
 * completion, the handler journals the end, detaches those handlers and raises OnRecordComplete. A
 * zero recorded duration also stops all timers, the recorder and the background melody. The level,
 * second-tick and timer-start events are relayed to this object's own subscribers.
 */
using System;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.Services;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Loggers;
using VoiceApi;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts
{
    public class RecordAnswer : IRecordAnswer
    {
        readonly ILogger _logger;
        readonly IExamRecorderImpl _examRecorder;
        readonly IBackGroundMelodyConfiguration _backGroundMelodyConfiguration;
        readonly IVoiceDatasourceService _datasource;

        /// <summary>
        /// Set only by StartRecord, so StopIfLastQuestion and the record work item depend on
        /// StartRecord having run first.
        /// </summary>
        IEvvetiaViewCommand _command;

        public event Action OnRecordComplete;
        public event Action StopAllTimers;
        public event Action StartTimer;
        public event Action<LevelUpdatedEventArgs> LevelUpdated;
        public event Action<NextEventArgs> NextSecond;

        public RecordAnswer(ILogger logger, IExamRecorderImpl examRecorder,
            IBackGroundMelodyConfiguration backGroundMelodyConfiguration, IVoiceDatasourceService datasource)
        {
            _logger = logger;
            _examRecorder = examRecorder;
            _backGroundMelodyConfiguration = backGroundMelodyConfiguration;
            _datasource = datasource;
        }

        public void StartRecord(IEvvetiaViewCommand command)
        {
            _command = command;
            // Handlers are attached per recording and detached in OnSoundRecorderOnRecordComplete,
            // so each StartRecord pairs with one completion.
            _examRecorder.SoundRecorderOnRecordComplete += OnSoundRecorderOnRecordComplete;
            _examRecorder.LevelUpdated += ExamManager_LevelUpdated;
            _examRecorder.NextSecond += OnNextSecond;
            _examRecorder.StartTimer += EvvetiaNextPresenter_StartTimer;
            
            // Record runs on a pool thread with the command passed as state, so StartRecord
            // returns without waiting for the recording; any exception is logged and not rethrown.
            TaskPool.WorkItem(state =>
            {
                var c = state as IEvvetiaViewCommand;
                try
                {
                    var alarmDuration = _command.AnswerDuration;

                    _examRecorder.Record(Events.GetCurrentEvvetiaInfo().EvvetiaNumber,
                        c.TaskNumber,
                        Events.GetCurrentEvvetiaInfo().VariantCode.ToString(),
                        TimeSpan.FromSeconds(alarmDuration),
                        c.TaskType == Integrations.Enums.TaskType.SinglePlanned
                            ? command.CurrentAnswer.Number
                            : -1);
                }
                catch (Exception ex)
                {
                    _logger.LoggerState(ex);
                }
            }, command);
            // Journaling the start is queued separately, so it is not ordered against the
            // recording work item.
            TaskPool.WorkItem(() =>
            {
                _datasource.SaveJournal(ActionEnum.StartRecordAnswer.Set());
            });

        }


        public void StopRecord()
        {
            _examRecorder.StopRecord();
        }


        /// <summary>
        /// Assumes _command is set: calling this before StartRecord dereferences null.
        /// </summary>
        public void StopIfLastQuestion()
        {
            if (_command.LastQuestion)
            {
                StopRecord();
            }
        }

        void OnSoundRecorderOnRecordComplete(TimeSpan recordTimeDuration)
        {
            TaskPool.WorkItem(() =>
            {
                _datasource.SaveJournal(ActionEnum.EndRecordAnswer.Set());
            });
            // Detaches the four handlers attached in StartRecord, using the recorder resolved from
            // the container.
            AutofacBuilder.Get<IExamRecorderImpl>().SoundRecorderOnRecordComplete -= OnSoundRecorderOnRecordComplete;
            AutofacBuilder.Get<IExamRecorderImpl>().LevelUpdated -= ExamManager_LevelUpdated;
            AutofacBuilder.Get<IExamRecorderImpl>().NextSecond -= OnNextSecond;
            AutofacBuilder.Get<IExamRecorderImpl>().StartTimer -= EvvetiaNextPresenter_StartTimer;

            if (OnRecordComplete != null)
                OnRecordComplete();
            // A recorded duration of TimeSpan.Zero ends the whole flow: timers, recording and
            // background melody are all stopped after OnRecordComplete has fired.
            if (recordTimeDuration == TimeSpan.Zero)
            {
                if (StopAllTimers != null)
                    StopAllTimers();
                _examRecorder.StopRecord();

                _backGroundMelodyConfiguration.StopPlay();
            }
        }

        /// <summary>
        /// Relays the recorder event without its sender.
        /// </summary>
        void ExamManager_LevelUpdated(object sender, LevelUpdatedEventArgs e)
        {
            if (LevelUpdated != null) LevelUpdated(e);
        }

        void OnNextSecond(object sender, NextEventArgs e)
        {
            if (NextSecond != null) NextSecond(e);
        }

        void EvvetiaNextPresenter_StartTimer()
        {
            if (StartTimer != null) StartTimer();
        }
    }
}
