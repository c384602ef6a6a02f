/*
 * Event data carrying a single flag, IsLoaded, for a package change.
 */
using System;

namespace Evvetia.Voice.Datasource.Events
{
    public class CertificatePackageChangedEventArgs : EventArgs
    {
        public bool IsLoaded { get; set; }
    }
}
