/*
 * File selector that exposes its files as string keys paired with FullPackageMetadata, with a
 * reserve-pack flag and Clear.
 */
using System.Collections.Generic;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Entities.Packages;

namespace Evvetia.Voice.Client.Core.Wizard.MVP.Interfaces
{
    public interface IFullPackageFileSelector : IView
    {
        KeyValuePair<string, FullPackageMetadata>[] Files { get; }

        bool UseReservePack { get; set; }

        void Clear();
    }
}
