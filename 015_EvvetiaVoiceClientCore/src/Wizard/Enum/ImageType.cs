/*
 * Kinds of status image, Warning to Find, valued 0 to 4; SetKeyUploadState and
 * SwitchFullPackageToState take one.
 */
using System;

namespace Evvetia.Voice.Client.Core.Wizard.Enum
{
    public enum ImageType
    {
        Warning,
        Good,
        Info,
        Bad,
        Find
    }
}
