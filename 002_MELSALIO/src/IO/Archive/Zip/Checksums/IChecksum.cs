/*
 * Defines a running checksum that is fed single values or byte ranges, read through Value, and
 * cleared with Reset.
 */
namespace MELSALIO.IO.Archive.Zip.Checksums
{
    public interface IChecksum
    {
        long Value { get; }
        void Reset();
        void Update(int value);
        void Update(byte[] buffer);
        void Update(byte[] buffer, int offset, int count);
    }
}
