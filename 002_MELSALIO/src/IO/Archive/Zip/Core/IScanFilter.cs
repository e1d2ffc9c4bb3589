namespace MELSALIO.IO.Archive.Zip.Core
{
    /// <summary>
    /// FileFilter is a filter that returns a true or false value given
    /// a file name.  This interface could be used with regular expressions,
    /// for example, or with simple wildcards.  A toolkit-specific filter
    /// might also be used for files--for example, an extension filter
    /// based on the Java JFileChooser class.
    /// </summary>
    public interface IScanFilter
    {
        /// <summary>
        /// Test a name to see if it "matches" the filter.  A name may
        /// be a filename, a directory name, or a directory path, depending
        /// on the application.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <returns>The return value is true if the name matches the
        /// filter, and false if it does not.</returns>
        bool IsMatch(string name);
    }
}
