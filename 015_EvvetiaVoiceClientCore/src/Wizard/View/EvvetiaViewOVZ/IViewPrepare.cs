/*
 * Preparation part of the task view: InitButtons takes the variant count, OnVariantSelected
 * returns the chosen int, and SetTaskType sets the task type.
 */
using System;
using Evvetia.Creator;
using Evvetia.Integrations.Enums;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{
    public interface IViewPrepare
    {
        event Action NextTask;

        event Action<int> OnVariantSelected;

        float TimeLine { set; }
        string TimeDigit { set; }

        void InitButtons(int variantCount);

        void HideButtons();

        void SetTaskType(TaskType taskType, bool firstPreparation);
    }
}
