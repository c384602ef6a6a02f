/*
 * Builds and walks an ordered sequence of wizard steps, one per enum value sorted by numeric
 * value, and resolves each step through a keyed index the first time it is asked for. Resolved
 * steps are cached and hidden, so later lookups return the same instance, and the navigation
 * methods move a shared current-step marker forward, backward or to a named step. A breadcrumb of
 * labels is also built from the same sequence, limited to steps of the current step's wizard type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autofac.Features.Indexed;
using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Client.Core.Wizard.Enum;

namespace Evvetia.Voice.Client.Core.Wizard
{
    public class WizardStepsBuilder : IWizardStepBuilder
    {
        #region Members

        /// <summary>
        /// Keyed source of step instances; only consulted on a cache miss in Get.
        /// </summary>
        private readonly IIndex<WizardPresenterStepEnum, IWizardStep> _stepsWizard;

        private readonly ILogger _logger;

        /// <summary>
        /// Every enum value in ascending numeric order; all navigation walks this list, not the
        /// index.
        /// </summary>
        private readonly LinkedList<WizardPresenterStepEnum> _wizardSteps = new LinkedList<WizardPresenterStepEnum>();

        /// <summary>
        /// Cache of steps already resolved and hidden; only non-null results are stored.
        /// </summary>
        private readonly Dictionary<WizardPresenterStepEnum, IWizardStep> _usedSteps =
            new Dictionary<WizardPresenterStepEnum, IWizardStep>();

        /// <summary>
        /// Null until a navigation method sets it, which makes next and previous start from the
        /// first step.
        /// </summary>
        private WizardPresenterStepEnum? CurrentStep { get; set; }

        public event Action<IWizardStep> OnPreload;

        #endregion

        #region Constructors

        public WizardStepsBuilder(IIndex<WizardPresenterStepEnum, IWizardStep> stepsWizard, ILogger logger)
        {
            _stepsWizard = stepsWizard;
            _logger = logger;

            // Enum values sorted by their integer value, e.g. values 3, 1, 2 become 1, 2, 3.
            var orderedWizards =
                System.Enum.GetValues(typeof(WizardPresenterStepEnum))
                    .Cast<WizardPresenterStepEnum>()
                    .Distinct()
                    .Select(x => new {Order = (int) x, Value = x})
                    .OrderBy(x => x.Order)
                    .ToList();

            foreach (var step in orderedWizards)
                _wizardSteps.AddLast(step.Value);
        }

        #endregion

        #region Methods

        private IWizardStep Get(WizardPresenterStepEnum step)
        {
            // A cached step is returned without raising OnPreload again.
            if (_usedSteps.ContainsKey(step))
                return _usedSteps[step];

            _stepsWizard.TryGetValue(step, out var result);

            // Raised before the null check, so subscribers can receive null; since null results
            // are not cached, a missing step raises it again on every lookup.
            OnPreload?.Invoke(result);

            if (result == null)
                return null;

            // A newly resolved step starts hidden so that only the step being shown is made
            // visible.
            result.WizardControl.Visible = false;
            _usedSteps[step] = result;

            return result;
        }

        /// <summary>
        /// Reverse lookup by reference, searching only steps already resolved; an unseen step gives
        /// null.
        /// </summary>
        public WizardPresenterStepEnum? GetStepType(IWizardStep step)
        {
            foreach (var item in _usedSteps)
                if (ReferenceEquals(item.Value, step))
                    return item.Key;
            return null;
        }

        public void HideAllSteps()
        {
            // Visible can only be true on cached steps, since every step is hidden when first
            // cached.
            foreach (var item in _usedSteps)
                if (item.Value?.WizardControl.Visible ?? false)
                    item.Value.WizardControl.Visible = false;
        }

        public IWizardStep GetStartupControl()
        {
            var nextStepEnum = _wizardSteps.First.Value;
            var nextStep = Get(nextStepEnum);
            // Skips ahead over missing steps and steps already marked completed, stopping at the last step.
            while ((nextStep == null || nextStep.IsStepCompleted) && _wizardSteps.Find(nextStepEnum).Next != null)
            {
                if (nextStep?.WizardType != WizardType.TechSpec || nextStep?.WizardType != WizardType.Organizator)
                {
                    nextStepEnum = _wizardSteps.Find(nextStepEnum).Next.Value;
                    nextStep = Get(nextStepEnum);
                }
                else
                {
                    nextStepEnum = _wizardSteps.Find(nextStepEnum).Next.Value;
                    nextStep = Get(nextStepEnum);
                }
            }

            // If the loop ran off the end, this is the last step even when it is missing or
            // completed.
            CurrentStep = nextStepEnum;
            return nextStep;
        }

        public IWizardStep GetNextStepControl()
        {
            IWizardStep result = null;
            // With no current step, the first step is returned even if it is null.
            if (CurrentStep == null)
            {
                var nextStepEnum = _wizardSteps.First.Value;
                result = Get(nextStepEnum);
                CurrentStep = nextStepEnum;
                return result;
            }

            var nextNode = _wizardSteps.Find(CurrentStep.Value).Next;
            while (nextNode != null)
            {
                result = Get(nextNode.Value);
                // Steps whose type converts to an integer above 100 are passed over, as are
                // missing ones; with steps 1, 2, 3 where 2 has such a type, moving from 1 lands on
                // 3.
                if (result != null && (int) result.WizardType <= 100)
                    break;

                nextNode = _wizardSteps.Find(nextNode.Value).Next;
            }

            // When no step qualifies, the marker stays put and the return is whatever the last
            // lookup produced.
            if (nextNode != null)
                CurrentStep = nextNode.Value;

            return result;
        }

        public IWizardStep GetPreviousStepControl()
        {
            if (CurrentStep == null)
            {
                CurrentStep = _wizardSteps.First.Value;
                return Get(CurrentStep.Value);
            }

            // At the first step the marker stays there and the same step is returned again.
            var prevNode = _wizardSteps.Find(CurrentStep.Value).Previous;
            if (prevNode != null)
                CurrentStep = prevNode.Value;

            return Get(CurrentStep.Value);
        }

        public IWizardStep GetControl(WizardPresenterStepEnum? controlType)
        {
            // A null request falls back to the first step that is not completed.
            if (controlType == null)
                return GetStartupControl();

            CurrentStep = _wizardSteps.FirstOrDefault(c => c == controlType);
            return CurrentStep == null ? GetStartupControl() : Get(CurrentStep.Value);
        }

        public List<Control> BuildBreadcumb(IWizardStep current, CancellationToken token)
        {
            var labels = new List<Control>();
            var activeStep = false;

            // Walking backward means steps met before the current one come later in the wizard and
            // are shown disabled, while those met after it come earlier and are shown as links.
            foreach (var item in _wizardSteps.Reverse())
            {
                if (token.IsCancellationRequested)
                    return new List<Control>();

                try
                {
                    var result = Get(item);
                    if (result == null)
                        continue;

                    // Only steps of the current wizard type with a name take part.
                    if (result.WizardType != current.WizardType || string.IsNullOrEmpty(result.StepName))
                        continue;

                    if (ReferenceEquals(result, current))
                    {
                        activeStep = true;
                        labels.Add(CreateBoldStep(result));
                        continue;
                    }

                    // Another step with the same name as the current one is dropped so the name is
                    // not listed twice.
                    if (string.Equals(result.StepName, current.StepName))
                        continue;

                    if (activeStep)
                        labels.Add(CreateLinkedStep(result));
                    else
                        labels.Add(CreateDisabledStep(result));
                }
                catch (Exception ex)
                {
                    // A failure on one step is logged and the rest of the breadcrumb is still
                    // built.
                    _logger.Error(ex, true);
                }
            }

            // A cancellation during the last step still discards all labels built so far.
            if (token.IsCancellationRequested)
            {
                return new List<Control>();
            }

            return labels;
        }

        /// <summary>
        /// Enabled regular label used for steps that come before the current one.
        /// </summary>
        private static Control CreateLinkedStep(IWizardStep ctrl)
        {
            return new Label
            {
                AutoSize = true,
                Padding = new Padding(0, 0, 0, 15),
                Dock = DockStyle.Top,
                Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (204))),
                Enabled = true,
                Text = ctrl.StepName
            };
        }

        /// <summary>
        /// Greyed label used for steps that come after the current one.
        /// </summary>
        private static Control CreateDisabledStep(IWizardStep ctrl)
        {
            var prev = new Label
            {
                AutoSize = true,
                Padding = new Padding(0, 0, 0, 15),
                Dock = DockStyle.Top,
                Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (204))),
                Enabled = false,
                Text = ctrl.StepName
            };
            return prev;
        }

        /// <summary>
        /// Bold label that marks the current step.
        /// </summary>
        private static Control CreateBoldStep(IWizardStep ctrl)
        {
            var current = new Label
            {
                AutoSize = true,
                Padding = new Padding(0, 0, 0, 15),
                Dock = DockStyle.Top,
                Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204))),
                Text = ctrl.StepName
            };
            return current;
        }

        public void Activate()
        {
        }

        #endregion
    }
}
