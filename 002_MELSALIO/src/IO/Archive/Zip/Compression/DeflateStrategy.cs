/*
 * Lists the deflate compression strategies, with Default at zero.
 */
namespace MELSALIO.IO.Archive.Zip.Compression
{
    public enum DeflateStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }
}
