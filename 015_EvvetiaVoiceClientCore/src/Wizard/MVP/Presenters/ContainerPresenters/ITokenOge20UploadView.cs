/*
 * Container view for loading a token: it raises the upload with a string and a check event, and
 * shows CheckTokenState errors, the uploaded token name and whether checking is enabled.
 */
using Clients.Common.ContainerControls.Core;
using Evvetia.Crypto.Interfaces.Entities;
using System;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Presenters.ContainerPresenters
{
    public interface ITokenOge20UploadView : ISimpleView<EmptyModel>
    {
        event Action OnCheckToken;

        event Action<string> OnTokenUpload;

        void ErrorTokenUpload(CheckTokenState result);

        void SetTokenUploaded(string tokenName);

        void SetCheckEnable(bool enable);
    }
}
