/*
 * A header user control that shows a task title in a large label above a thin gradient strip, set
 * through Task.
 */
using System.Windows.Forms;
using Evvetia.Common.Extensions;
using Evvetia.Integrations.Enums;
using log4net;

namespace Evvetia.Voice.Client.Core.Wizard.View.EvvetiaViewOVZ
{
public partial class ViewHeaderOvz : UserControl, IViewHeader
{
   public string Task { set { lblTask.Text = value; } }

   public ViewHeaderOvz()
   {
      InitializeComponent();
   }
}
}
