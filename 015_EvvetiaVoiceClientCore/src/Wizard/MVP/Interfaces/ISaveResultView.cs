/*
 * Step that saves exam results. InitData loads the export items, and OnSaveToDrive passes the
 * target drive, those items and a flag. OnExport starts the export, and DecodeRecords and
 * SetUseCsp toggle options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evvetia.ValidationMessage;
using Evvetia.Voice.Client.Core.Wizard.MVP.Presenters;
using Evvetia.Voice.Client.Core.Wizard.Base;
using Evvetia.Voice.Client.Core.Wizard.Enum;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface ISaveResultView : IWizardView
    {
        event Action<DriveInfo, List<EvvetiaExportItem>, bool> OnSaveToDrive;

        event Action OnExport;

        void DecodeRecords(bool isDecode);

        void InitData(List<EvvetiaExportItem> data);

        void SetUseCsp(bool isUse);

        void SetInfoText(string text);
    }
}
