using Evvetia.Common.Infrastructure;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters
{
    public abstract partial class WizardPresenterBase<TWizardControlView>
    {
        /// <summary>
        /// A step of the participant's part, with no wizard type of its own
        /// </summary>
        protected WizardPresenterBase(IVoiceDatasourceService datasource, ILogger logger, IWizardView form)
            : this(datasource, logger, form, WizardType.None)
        {
        }
    }
}
