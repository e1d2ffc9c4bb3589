/// <summary>
/// Opens the given path for reading as a stream, or returns null when the path is null.
/// </summary>
internal sealed class FileStreamOpener
{
    public FileStreamOpener()
    {
    }

    public System.IO.Stream OpenFileOrNull(object context, string path)
    {
        System.IO.Stream stream = null;
        if (path != null)
        {
            stream = System.IO.File.OpenRead(path);
        }
        return stream;
    }
}
