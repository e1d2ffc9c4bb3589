namespace MELSALIO.IO.Archive.Zip.Core
{
    /// <summary>
    /// Delegate invoked during processing of files or directories
    /// </summary>
    public delegate void ProcessFileHandler(object sender, ScanEventArgs e);
}
