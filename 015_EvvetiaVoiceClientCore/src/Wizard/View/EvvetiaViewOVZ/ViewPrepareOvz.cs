using System;
using System.Drawing;
using System.Windows.Forms;
using Evvetia.Integrations.Enums;
using Evvetia.Voice.Client.Core.Resources;
using Evvetia.Voice.Client.Core.Wizard.Controls;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ.Logic;
using Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewParts;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{
    /// <summary>
    /// Preparation of the station for participants with disabilities: the KIM page with the variant
    /// buttons of the preparation part, the time line and time, and a button to go on.
    /// </summary>
    public class ViewPrepareOvz : UserControl, IViewPrepare
    {
        private readonly PreparePart _part = new PreparePart { Dock = DockStyle.Fill };
        private readonly ProgressBarPanel _timeLine = new ProgressBarPanel { Dock = DockStyle.Bottom, Height = 12 };
        private readonly Label _time = new Label { Dock = DockStyle.Right, Width = 120, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 16F) };
        private readonly Button _next = new Button { Dock = DockStyle.Right, Width = 160, Text = "Далее" };

        public ViewPrepareOvz()
        {
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 48 };
            bottom.Controls.Add(_time);
            bottom.Controls.Add(_next);
            Controls.Add(_part);
            Controls.Add(_timeLine);
            Controls.Add(bottom);
            _part.OnVariantSelected += variant => OnVariantSelected?.Invoke(variant);
            _next.Click += (s, e) =>
            {
                // the preparation left before its time: its countdown ends with it
                _part.Abort();
                NextTask?.Invoke();
            };
        }

        public event Action NextTask;

        public event Action<int> OnVariantSelected;

        public float TimeLine
        {
            set
            {
                _timeLine.Value = value;
                _timeLine.Update();
            }
        }

        public string TimeDigit
        {
            set => _time.Text = value;
        }

        public int CurrentPageNumber
        {
            set => _part.SetPage(value);
        }

        public void LoadDocument(byte[] document) => _part.BindData(document);

        /// <summary>
        /// The task, its preparation and answer times and the preparation's countdown, as the main
        /// variant's preparation shows them
        /// </summary>
        public void ShowTask(IEvvetiaViewCommand command)
        {
            _part.SetTaskNumber(string.Format(Strings.Task, command.TaskNumber));
            _part.SetPreparationTitle(Strings.Preparation, command.PreparationDuration);
            _part.SetPreparationLabel(Strings.PreparationLabel);
            _part.SetAnswerTitle(Strings.Answer, command.AnswerDuration);
            _part.StartTimer(command.CurrentPreparation.Duration);
        }

        public void InitButtons(int variantCount) => _part.InitButtons(variantCount);

        public void HideButtons() => _part.HideButtons();

        /// <summary>
        /// Only a choice task shows its variant buttons, on its first preparation
        /// </summary>
        public void SetTaskType(TaskType taskType, bool firstPreparation)
        {
            if (taskType != TaskType.Chooser || !firstPreparation)
                _part.HideButtons();
        }
    }

    /// <summary>
    /// The title of a task: the text above and below and the time left.
    /// </summary>
    public class ViewTitleOvz : UserControl, IViewTitle
    {
        private readonly Label _top = new Label { Dock = DockStyle.Top, Height = 120, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 24F, FontStyle.Bold) };
        private readonly Label _time = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 36F) };
        private readonly Label _bottom = new Label { Dock = DockStyle.Bottom, Height = 120, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 18F) };

        public ViewTitleOvz()
        {
            Controls.Add(_time);
            Controls.Add(_top);
            Controls.Add(_bottom);
        }

        /// <summary>
        /// Docked after the page header that the screen adds before it, so the header covers none of it
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                BringToFront();
        }

        public string Time
        {
            set => _time.Text = value;
        }

        public string TopText
        {
            set => _top.Text = value;
        }

        public string BottomText
        {
            set => _bottom.Text = value;
        }
    }
}
