/// <summary>
/// Keeps a path from construction and opens a new read stream on each call.
/// </summary>
internal sealed class FileStreamSource
{
    private string path;

    public FileStreamSource(string path)
    {
        this.path = path;
    }

    public System.IO.Stream OpenStream()
    {
        return System.IO.File.OpenRead(this.path);
    }
}
