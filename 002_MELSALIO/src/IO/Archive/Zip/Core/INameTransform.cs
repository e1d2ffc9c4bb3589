namespace MELSALIO.IO.Archive.Zip.Core
{
    public interface INameTransform
    {
        /// <summary>
        /// Given a file name, determine the entry name; directory names go through
        /// TransformDirectory instead.
        /// </summary>
        string TransformFile(string name);

        /// <summary>
        /// Given a directory name, determine the directory entry
        /// name.  The default implementation is to just use
        /// TransformFile, but the user could modify this, if, for
        /// example, directory entries need to always end with '/'.
        /// </summary>
        /// <param name="name">The directory name to transform.</param>
        /// <returns>The transformed name.</returns>
        string TransformDirectory(string name);
    }
}
