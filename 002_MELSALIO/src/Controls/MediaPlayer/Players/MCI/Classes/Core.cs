/*
 * Sends text commands to the Windows MCI string interface and remembers the last command and its
 * return code. Send ignores any reply, while Receive reads the reply into a buffer and parses it
 * as an unsigned decimal number, as status queries return. Both write LastCommand before the call,
 * so after an exception it still names the command that failed.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;

namespace MELSALIO.Controls.MediaPlayer.Players.MCI.Classes
{
    public class Core
    {
        /// <summary>
        /// The winmm.dll entry point takes the command text, an optional reply buffer with its
        /// length, and an optional callback window.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendString")]
        private static extern int mciSendString(string strCommand, StringBuilder strReturn, Int32 iReturnLength, IntPtr hwndCallback);

        private string m_strLastCommand = "";
        private long m_nLastError = 0;

        // Properties

        public string LastCommand { get { return m_strLastCommand; } }
        public long LastError { get { return m_nLastError; } }
        public bool Success { get { return (0 == m_nLastError); } }


        // Methods

        public bool Send(string strCommand)
        {
            // Any exception, such as winmm.dll failing to load, is swallowed and reported as
            // false, and LastError keeps its previous value.
            try
            {
                m_strLastCommand = strCommand;
                // No reply buffer and no callback window are passed.
                m_nLastError = mciSendString(strCommand, null, 0, IntPtr.Zero);
                return (m_nLastError == 0);
            }
            catch
            {
            }
            return false;
        }

        public bool Receive(string strCommand, ref ulong nValue)
        {
            try
            {
                m_strLastCommand = strCommand;
                // The stated length of 126 stays within the 128 capacity of the buffer.
                StringBuilder sbReturn = new StringBuilder(128);
                // The error code is recorded as for Send. Failure also shows up as reply text that
                // is not a number, which makes TryParse return false.
                m_nLastError = mciSendString(strCommand, sbReturn, 126, IntPtr.Zero);
                return ulong.TryParse(sbReturn.ToString(), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nValue);
            }
            catch
            {
            }
            return false;
        }
    }
}
