/*
 * Copies one file through the Windows CopyFileEx call and keeps a byte count of its progress.
 * Process clears both counters and passes CopyProgressCallback to the API, which calls it back as
 * chunks are written. Each callback overwrites the counters with the running and total sizes and
 * lets the copy go on. Process returns only when the copy ends, so BytesCopied and BytesTotal
 * change during that call and keep their last values afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace MELSALIO.IO.File
{
  /// <summary>
  /// A Necessity. Copy file with status.
  /// </summary>
  public class CopyFile
  {
    #region Public Variables

    /// <summary>
    /// Gets number of bytes already copied
    /// </summary>
    public long BytesCopied
    {
      get
      {
        return m_nBytesCopied;
      }
    }

    /// <summary>
    /// Gets number of bytes total to copy
    /// </summary>
    public long BytesTotal
    {
      get
      {
        return m_nBytesTotal;
      }
    }

    #endregion

    #region Private Variables

    // Store copied size in this variable.
    private long m_nBytesCopied = 0;
    // Store total size in this variable.
    private long m_nBytesTotal = 0;

    #endregion

    #region Implementation

    // Update progress variable 
    private uint CopyProgressCallback(
      long totalFileSize,
      long totalBytesTransferred,
      long streamSize,
      long streamBytesTransferred,
      uint dwStreamNumber,
      uint dwCallbackReason,
      IntPtr hSourceFile,
      IntPtr hDestFile,
      IntPtr lpVoid)
    {
      // The API passes a running total for the whole file, so the value is stored as it comes and
      // is not added up.
      m_nBytesCopied = totalBytesTransferred;
      m_nBytesTotal = totalFileSize;
      // Any other return value would cancel, stop or silence the copy.
      return Imports.PROGRESS_CONTINUE;
    }

    #endregion

    #region Constructor

    public CopyFile()
    {
    }

    #endregion

    #region Public functions

    /// <summary>
    /// Gives ability to copy file with copy status.
    /// </summary>
    /// <param name="strSourceFilePath"></param>
    /// <param name="strResultFilePath"></param>
    /// <returns></returns>
    public bool Process(string strSourceFilePath, string strResultFilePath)
    {
      // Reset so that a second call on the same instance starts at zero; if no callback arrives,
      // both counters stay 0.
      m_nBytesCopied = 0;
      m_nBytesTotal = 0;
      bool bCancel = false;

      // Restartable mode lets an interrupted copy resume. The decrypted-destination flag lets an
      // encrypted source be copied to a place that cannot encrypt it. The result is true only when
      // the copy succeeded.
      return Imports.CopyFileEx(strSourceFilePath, strResultFilePath, new Imports.CopyProgressDelegate(CopyProgressCallback), (IntPtr)0, ref bCancel, Imports.COPY_FILE_RESTARTABLE | Imports.COPY_FILE_ALLOW_DECRYPTED_DESTINATION);
    }

    #endregion
    
    #region Import dll stuff

    protected class Imports
    {
      public const uint PROGRESS_CONTINUE = 0;
      public const uint PROGRESS_CANCEL = 1;
      public const uint PROGRESS_STOP = 2;
      public const uint PROGRESS_QUIET = 3;

      public const uint CALLBACK_CHUNK_FINISHED = 0x00000000;
      public const uint CALLBACK_STREAM_SWITCH = 0x00000001;

      public const uint COPY_FILE_FAIL_IF_EXISTS = 0x00000001;
      public const uint COPY_FILE_RESTARTABLE = 0x00000002;
      public const uint COPY_FILE_OPEN_SOURCE_FOR_WRITE = 0x00000004;
      public const uint COPY_FILE_ALLOW_DECRYPTED_DESTINATION = 0x00000008;

      public delegate uint CopyProgressDelegate(
        long TotalFileSize,
        long TotalBytesTransferred,
        long StreamSize,
        long StreamBytesTransferred,
        uint dwStreamNumber,
        uint dwCallbackReason,
        IntPtr hSourceFile,
        IntPtr hDestinationFile,
        IntPtr lpVoid);

      /// <summary>
      /// Unicode binds the wide-character entry point, so the paths are marshalled as UTF-16.
      /// </summary>
      [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
      public static extern bool CopyFileEx(
         string lpExistingFileName, 
         string lpNewFileName,
         CopyProgressDelegate lpProgressRoutine,
         IntPtr lpData,
         [In] ref Boolean pbCancel,
         UInt32 dwCopyFlags);
    }

    #endregion
  }
}
