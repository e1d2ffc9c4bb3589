/*
 * Defines the callback that reports a text message about a tar entry, together with the archive it
 * belongs to.
 */
namespace MELSALIO.IO.Archive.Zip.Tar
{
    public delegate void ProgressMessageHandler(TarArchive archive, TarEntry entry, string message);
}
