/*
 * Holds the full-package archive file name, load date and hash; ActVoiceReport implements it.
 */
using System;

namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IFullPackageActReport
    {
        string FullPackageFileName { get; set; }
        DateTime? FullPackageLoadDate { get; set; }
        string FullPackageFileHash { get; set; }
    }
}
