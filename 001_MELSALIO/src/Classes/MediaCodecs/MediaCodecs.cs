/*
 * Declares codec status and file type enums, each with Unknown as its zero default.
 */
using System.Xml.XPath;
using MELSALIO.Imports;
using Microsoft.Win32;

namespace MELSALIO.Classes.MediaCodecs
{
    public enum CodecStatus
    {
        Unknown = 0,
        Uninstalled,
        Invalid,
        InstalledUs,
        InstalledSomeone
    };
    public enum FileTypes
    {
        Unknown = 0,
        FilterAx
    };
}
