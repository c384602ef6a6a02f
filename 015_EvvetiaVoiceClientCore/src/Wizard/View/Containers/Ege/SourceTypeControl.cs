/*
 * Lets the operator pick the EM carrier type from a fixed drop-down and moves that choice in and
 * out of a SourceTypeModel for the wizard.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Clients.Common.ContainerControls.Core;
using Evvetia.Common.StationLogic;
using Evvetia.Extension;
using Evvetia.Voice.Client.Core.Wizard.MVP.Models;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Models
{
    /// <summary>
    /// Тип носителя ЭМ
    /// </summary>
    public class SourceTypeModel : BaseModel
    {
        public SourceType Source { get; set; }
    }

    public interface ISourceTypeView : ISimpleView<SourceTypeModel>
    {
    }
}

namespace Evvetia.Voice.Client.Core.Wizard.View.Containers.Ege
{
    /// <summary>
    /// Выбор типа носителя ЭМ
    /// </summary>
    public class SourceTypeControl : UserControl, ISourceTypeView
    {
        private readonly ComboBox _sources = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };

        public SourceTypeControl()
        {
            _sources.Items.AddRange(new object[] { SourceType.Cd, SourceType.Flash, SourceType.FullPackage });
            // Items stay SourceType values, so SelectedItem casts back to the enum; only the shown
            // text is replaced by GetDescription, which needs FormattingEnabled.
            _sources.Format += (s, e) => e.Value = ((SourceType)e.ListItem).GetDescription();
            Controls.Add(_sources);
            Load += (s, e) => OnViewLoad?.Invoke();
        }

        public event Action OnViewLoad;

        public bool ValidateForm(bool showMessages) => _sources.SelectedItem != null;

        /// <summary>
        /// A null model sets SelectedItem to null, which leaves nothing chosen.
        /// </summary>
        public void SetModel(SourceTypeModel model) => _sources.SelectedItem = model?.Source;

        /// <summary>
        /// With nothing chosen, which ValidateForm reports as invalid whatever showMessages is, the
        /// model carries SourceType.None.
        /// </summary>
        public BaseModel GetModel() => new SourceTypeModel { Source = _sources.SelectedItem is SourceType source ? source : SourceType.None };
    }
}
