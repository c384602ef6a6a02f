using System.Windows.Forms;

namespace Evvetia.Voice.Client.Core.Wizard.Controls
{
    public partial class CustomPictureBox : PictureBox { }
    public partial class RedButton : Button { }
    public partial class GradientPanel : Panel { }
    public partial class TransparentPanel : Panel { }
    public partial class ProgressBarPanel : Control { }
    public partial class WizardHeader : UserControl { }
    public partial class Breadcrumb : UserControl { }
    public partial class ButtonsControl : UserControl { }
    public partial class TokenValidationControl : UserControl { }
    public partial class TableLayoutPanelBuffered : TableLayoutPanel { }
    public partial class Row { }
    public partial class CoTableLayoutPanel : TableLayoutPanel { }
    public partial class TransparentLabel : Label { }
    public partial class ChooseButtonControl : Button { }
    public partial class SelectExamControl : UserControl { }
    public partial class SettingsQuestionControl : UserControl { }
    public partial class MasterAuditorium : UserControl { }
}
