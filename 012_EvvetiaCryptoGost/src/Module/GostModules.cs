using Autofac;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.UI;
using Evvetia.Crypto.Interfaces;

namespace Evvetia.Crypto.Gost.Module.Module
{
    /// <summary>
    /// The GOST crypto services and the token log-in. With singleInstance one crypto service is shared, so the container
    /// that one step loads is the one that the export uses.
    /// </summary>
    public class GostModules : Autofac.Module
    {
        private readonly bool _singleInstance;

        public GostModules(bool singleInstance)
        {
            _singleInstance = singleInstance;
        }

        protected override void Load(ContainerBuilder builder)
        {
            var cryptoService = builder.RegisterType<GostCryptoService>().As<ICryptoService>();
            if (_singleInstance)
                cryptoService.SingleInstance();
            builder.RegisterType<GostCheckTokenService>().As<ICheckTokenService>();
            builder.RegisterType<CryptoHelper>().As<ICryptoHelper>();
            builder.RegisterType<LogInFormService>();
        }
    }
}
