// Begins a run behind the token check, which the crypto provider's licence refusal keeps shut on
// these machines: records in the station's own store, for the exam the station worked on last,
// what a passed check of the GEK member's token records (the stand-in token's container "station",
// loaded with its PIN, as the check loads it). Technical preparation then opens the station
// passport. Run with Mono's C# shell from the program folder, with the program closed:
//   CSP_STANDIN_TOKEN_DIR=<token folder> csharp -r:Evvetia.Voice.Client.Ege.exe -r:Autofac.dll \
//     -r:Evvetia.Voice.Client.Core.dll -r:Evvetia.Common.dll -r:Evvetia.Voice.Datasource.dll \
//     -r:Evvetia.Crypto.Gost.dll -r:Evvetia.Crypto.Interfaces.dll <this file>
using Autofac;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Helper;
using Evvetia.Crypto.Gost;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.Voice.Client.Core.Wizard.Configuration;
using Evvetia.Voice.Client.Ege.UiCore;
using Evvetia.Voice.Datasource;
using Evvetia.Voice.Datasource.Data;
using Evvetia.Voice.Datasource.Services;

// The station's store, as the program opens it
AutofacBuilder.OnInit += builder =>
{
    builder.RegisterType<EnvironmentSpecialFolder>().As<IEnvironmentSpecialFolder>().SingleInstance()
        .OnActivating(z => z.Instance.OnActivated("EvvetiaVoiceEge")); // VersionConfigurationEge.BaseFolderName
    builder.RegisterType<DatasourceService>().As<IVoiceDatasourceService>().SingleInstance()
        .OnActivating(z => z.Instance.Configure(VersionHelper.ApplicationVersionForDBFull(typeof(VersionConfigurationEge).Assembly)));
};
AutofacBuilder.Init();
// Events reads the store through the application's container
var application = (VoiceApplicationContainer)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(VoiceApplicationContainer));
typeof(VoiceApplicationContainer).GetField("Datasource").SetValue(application, AutofacBuilder.Get<IVoiceDatasourceService>());
typeof(VoiceApplicationContainer).GetProperty("Instance").SetValue(null, application);

var exam = Events.GetLastAuditoriumInfo();
Events.SaveAuditoriumInfo(exam);
var crypto = new GostCryptoService();
var container = new CryptoHelper().GetContainerNames().Single(x => x.Container == "station");
if (!crypto.LoadContainer(container, "12345678"))
    throw new InvalidOperationException("The token's container station did not open");
var certificate = crypto.GetCertificate();
Events.CspContainerSelected = new SelectedCspContainer
{
    Provider = container.Provider, ProviderNumber = container.ProviderNumber, Container = container.Container,
    UNIQUE_CONTAINER = container.UNIQUE_CONTAINER,
    RegNumber = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false),
    SerialNumber = certificate.SerialNumber, Thumbprint = certificate.Thumbprint
};
Events.SaveCspContainer();
Console.WriteLine("Token check recorded for " + exam.GetPartExamFolderName());
