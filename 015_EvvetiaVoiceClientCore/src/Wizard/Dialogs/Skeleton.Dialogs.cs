using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Dialogs
{
    public partial class WaitingForm : Form { }
    public partial class VersionWindow : Form { }
    public partial class TerminationExamForm : Form { }
    public partial class EndAnswerForm : Form { }
    public partial class ExportProgressForm : Form { }
    public partial class MessageWindow : Form { }
    public partial class DeviceForm : Form { }
    public partial class VerificationForm : Form { }
    public partial class ErrorDialog : Form { }
    public partial class TechComputerInfo : Form { }
    public partial class SelectDriveDialog : Form { }
    public partial class ExportConfirmationDlg : Form { }
    public partial class PrepareNotUsedEvvetia : Form { }
    public partial class RegistrationNumberInfoForm : Form { }
    public partial class CertPackageDlg : Form { }
    public partial class MessageErrorForm : Form { }
    public partial class WaitPassportForm : Form { }
    public partial class DialogMelody : Form { }
    public partial class CheckRecordForm : Form { }
    public partial class ActiveCodeForm : Form { }
    public partial class CloseForm : Form { }
    public partial class ExpotExamItem { }
}
