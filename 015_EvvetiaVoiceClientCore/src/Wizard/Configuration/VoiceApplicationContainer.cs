/*
 * Gathers ten service references from its constructor arguments into one object and exposes the
 * most recently constructed instance through the static Instance property. Code that is not handed
 * these dependencies can reach them through Instance. Instance is only set once a constructor has
 * run, so reading it earlier yields null. The shorter constructor chains to the full one with no
 * LogInFormService.
 */
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.WMI;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.UI;
using Evvetia.Voice.Client.Core.Common;
using Evvetia.Voice.Client.Core.Core;
using Evvetia.Voice.Client.Core.Core.KeyFullPackageValidators;
using Evvetia.Voice.Client.Core.Services.RegionSourceManagers;
using Evvetia.Voice.Datasource;

namespace Evvetia.Voice.Client.Core.Wizard.Configuration
{
    public class VoiceApplicationContainer : IAutoActivate
    {
        /// <summary>
        /// Set by both constructors to the container just built; null before any is built, and each
        /// later construction replaces the previous reference.
        /// </summary>
        public static VoiceApplicationContainer Instance { get; private set; }

        public readonly IConfigurator Configurator;
        public readonly IRegionSourceManager RegionSourceManager;
        public readonly IKeyFullPackageValidator KeyFullPackageValidator;
        public readonly IApplicationConfiguration ApplicationConfiguration;
        public readonly IFullPackageManager FullPackageManager;
        public readonly IVoiceDatasourceService Datasource;
        public readonly LogInFormService LogInFormService;
        public readonly ILogger Logger;
        public readonly IWMIEvents WmiEvents;
        public readonly ICryptoService CryptoService;

        /// <summary>
        /// Stores each argument unchanged in its matching readonly field; no argument is checked
        /// for null.
        /// </summary>
        public VoiceApplicationContainer(ICryptoService cryptoService, IConfigurator configurator,
            IRegionSourceManager regionSourceManager, IKeyFullPackageValidator keyFullPackageValidator,
            IApplicationConfiguration applicationConfiguration, IFullPackageManager fullPackageManager, IVoiceDatasourceService datasource,
            LogInFormService logInFormService, ILogger logger, IWMIEvents wmiEvents)
        {
            Configurator = configurator;
            RegionSourceManager = regionSourceManager;
            KeyFullPackageValidator = keyFullPackageValidator;
            ApplicationConfiguration = applicationConfiguration;
            FullPackageManager = fullPackageManager;
            Datasource = datasource;
            LogInFormService = logInFormService;
            Logger = logger;
            WmiEvents = wmiEvents;
            CryptoService = cryptoService;
            // Assigned last, so Instance is never exposed before every field has been set.
            Instance = this;
        }

		/// <summary>
		/// Chains to the full constructor with null for LogInFormService, so containers built this
		/// way have a null LogInFormService and callers must check it before use.
		/// </summary>
		public VoiceApplicationContainer(ICryptoService cryptoService, IConfigurator configurator,
			IRegionSourceManager regionSourceManager, IKeyFullPackageValidator keyFullPackageValidator,
			IApplicationConfiguration applicationConfiguration, IFullPackageManager fullPackageManager, IVoiceDatasourceService datasource,
			ILogger logger, IWMIEvents wmiEvents) : this(cryptoService, configurator, regionSourceManager,
			keyFullPackageValidator, applicationConfiguration, fullPackageManager, datasource, null, logger, wmiEvents)
		{
		}
	}
}
