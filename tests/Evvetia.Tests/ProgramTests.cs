using System;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Indexed;
using Evvetia.Common.AutofacImpl;
using Evvetia.Voice.Client.Core;
using Evvetia.Voice.Client.Core.Wizard;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Datasource.Data;
using Xunit;

namespace Evvetia.Tests
{
    /// <summary>
    /// The container built the way the program's start builds it
    /// </summary>
    [Collection("Station container")]
    public class ProgramTests
    {
        [Fact]
        public void EveryRegisteredStepResolves()
        {
            var program = Type.GetType("Evvetia.Voice.Client.Ege.Program, Evvetia.Voice.Client.Ege", true);
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            try
            {
                typeof(CoreConfigurator).GetMethod("RegistryIoc", flags).Invoke(null, null);
                program.GetMethod("RegistryIoc", flags).Invoke(null, null);
                AutofacBuilder.Init();

                var steps = AutofacBuilder.Get<IIndex<WizardPresenterStepEnum, IWizardStep>>();
                var registered = Enum.GetValues(typeof(WizardPresenterStepEnum)).Cast<WizardPresenterStepEnum>().Distinct()
                    .Where(x => steps.TryGetValue(x, out _)).ToArray();
                Assert.Equal(new[]
                {
                    WizardPresenterStepEnum.CheckAuditorium, WizardPresenterStepEnum.CheckRequirements, WizardPresenterStepEnum.KEYS,
                    WizardPresenterStepEnum.RecordWrite, WizardPresenterStepEnum.DemoEvvetiaPrepare, WizardPresenterStepEnum.DemoEvvetiaShow,
                    WizardPresenterStepEnum.CheckToken, WizardPresenterStepEnum.RegnumberCheck, WizardPresenterStepEnum.VerifideSelectedEvvetia,
                    WizardPresenterStepEnum.EvvetiaInstructions, WizardPresenterStepEnum.VolumeLeveMusicStep, WizardPresenterStepEnum.BackGroundMusicShow,
                    WizardPresenterStepEnum.EvvetiaNumberRecorder, WizardPresenterStepEnum.ActivatExam, WizardPresenterStepEnum.Evvetia,
                    WizardPresenterStepEnum.EvvetiaResultPlayer, WizardPresenterStepEnum.Finish, WizardPresenterStepEnum.SaveResult,
                    WizardPresenterStepEnum.Export
                }, registered);
                var builder = AutofacBuilder.Get<IWizardStepBuilder>();
                Assert.Same(steps[WizardPresenterStepEnum.CheckAuditorium], builder.GetStartupControl());
                // The names the technical preparation navigates by reach the registered steps
                Assert.Same(steps[WizardPresenterStepEnum.RecordWrite], builder.GetControl(WizardPresenterStepEnum.RecordState));
                Assert.Same(steps[WizardPresenterStepEnum.DemoEvvetiaPrepare], builder.GetControl(WizardPresenterStepEnum.EvvetiaDisc));
                Assert.Same(steps[WizardPresenterStepEnum.CheckRequirements], builder.GetControl(WizardPresenterStepEnum.StartupTestFont32Presenter));
            }
            finally
            {
                // The registrations stay queued on the static event; later containers must not get them
                typeof(AutofacBuilder).GetField("OnInit", flags).SetValue(null, null);
            }
        }
    }
}
