// Stand-in for winmm's MCI (Players/MCI/Classes/Core.cs, mciSendString), compiled off Windows, where winmm
// cannot be called. It takes the command strings that File, Player and Volume send and keeps one device per
// alias, as MCI does per process: "open" reads the length from the file (a WAV's RIFF header, an MP3's
// frame header, in whole seconds), the position runs by the clock while the device plays, and pause, stop,
// seek and close act on it. Nothing is heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using MELSALIO.MediaPlayer.Classes.MP3;

namespace MELSALIO.Controls.MediaPlayer.Players.MCI.Classes
{
    /// <summary>
    /// Thin wrapper over mciSendString.
    /// </summary>
    public class Core
    {
        private const int MCIERR_UNRECOGNIZED_COMMAND = 261;
        private const int MCIERR_INVALID_DEVICE_NAME = 263;
        private const int MCIERR_BAD_INTEGER = 270;
        private const int MCIERR_MISSING_PARAMETER = 273;
        private const int MCIERR_FILE_NOT_FOUND = 275;
        private const int MCIERR_OUTOFRANGE = 282;
        private const int MCIERR_DUPLICATE_ALIAS = 289;
        private const int MCIERR_INVALID_FILE = 296;

        private class Device
        {
            public ulong Length = 0;
            public double Start = 0;
            public DateTime Started;
            public bool Playing = false;
            public bool Repeat = false;

            // Milliseconds: where the clock was last started or halted, plus the time run since.
            public double Position
            {
                get
                {
                    if (!Playing) return Start;
                    double d = Start + (DateTime.UtcNow - Started).TotalMilliseconds;
                    if (d < Length) return d;
                    return (Repeat && Length > 0) ? d % Length : Length;
                }
            }

            public void Run(bool bRepeat)
            {
                Start = Position;
                Started = DateTime.UtcNow;
                Playing = true;
                Repeat = bRepeat;
            }

            public void Halt()
            {
                Start = Position;
                Playing = false;
            }
        }

        private static Dictionary<string, Device> m_oDevices = new Dictionary<string, Device>(StringComparer.OrdinalIgnoreCase);

        private static int mciSendString(string strCommand, StringBuilder strReturn)
        {
            string[] arWords = strCommand.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (arWords.Length < 2) return MCIERR_MISSING_PARAMETER;
            string strVerb = arWords[0].ToLowerInvariant();
            if ("open" == strVerb) return Open(strCommand.Substring(4).Trim());

            Device oDevice;
            if (!m_oDevices.TryGetValue(arWords[1], out oDevice)) return MCIERR_INVALID_DEVICE_NAME;
            string strArg = arWords.Length > 2 ? arWords[2].ToLowerInvariant() : "";
            switch (strVerb)
            {
                case "close":
                    m_oDevices.Remove(arWords[1]);
                    return 0;
                case "play":
                    oDevice.Run("repeat" == strArg);
                    return 0;
                case "pause":
                case "stop":
                    oDevice.Halt();
                    return 0;
                case "seek":
                    // A seek leaves the device stopped at the new place.
                    if (arWords.Length < 4) return MCIERR_MISSING_PARAMETER;
                    ulong nTo = 0;
                    if ("start" != arWords[3].ToLowerInvariant() && !ulong.TryParse(arWords[3], NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nTo)) return MCIERR_BAD_INTEGER;
                    if (nTo > oDevice.Length) return MCIERR_OUTOFRANGE;
                    oDevice.Halt();
                    oDevice.Start = nTo;
                    return 0;
                case "status":
                    ulong nValue;
                    if ("length" == strArg) nValue = oDevice.Length;
                    else if ("position" == strArg) nValue = (ulong)oDevice.Position;
                    else return MCIERR_UNRECOGNIZED_COMMAND;
                    if (null != strReturn) strReturn.Append(nValue.ToString(NumberFormatInfo.InvariantInfo));
                    return 0;
                case "set":
                case "setaudio":
                    // Times are counted in milliseconds already, and there is no sound to set.
                    return 0;
            }
            return MCIERR_UNRECOGNIZED_COMMAND;
        }

        /// <summary>
        /// "open" followed by the file path (in quotes when it holds spaces) and its options; the
        /// device is named by "alias NAME", else by the path.
        /// </summary>
        private static int Open(string strArgs)
        {
            int nEnd = strArgs.StartsWith("\"") ? strArgs.IndexOf('"', 1) : strArgs.IndexOf(' ');
            if (nEnd < 0) nEnd = strArgs.Length;
            string strPath = strArgs.Substring(0, nEnd).Trim('"');
            string[] arWords = strArgs.Substring(nEnd).Trim('"').Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int nAlias = Array.IndexOf(arWords, "alias");
            string strName = (nAlias >= 0 && nAlias + 1 < arWords.Length) ? arWords[nAlias + 1] : strPath;

            if (m_oDevices.ContainsKey(strName)) return MCIERR_DUPLICATE_ALIAS;
            if (!System.IO.File.Exists(strPath)) return MCIERR_FILE_NOT_FOUND;
            double dLength = GetLengthWAV(strPath);
            if (dLength <= 0)
            {
                MP3Header oMP3 = new MP3Header();
                oMP3.ReadMP3Information(strPath);
                dLength = oMP3.intLength * 1000.0;
            }
            if (dLength <= 0) return MCIERR_INVALID_FILE;

            Device oDevice = new Device();
            oDevice.Length = (ulong)dLength;
            m_oDevices.Add(strName, oDevice);
            return 0;
        }

        /// <summary>
        /// Milliseconds from the RIFF header: the "data" chunk's size over the "fmt " chunk's bytes
        /// per second. 0 when the file is no WAV.
        /// </summary>
        private static double GetLengthWAV(string strPath)
        {
            using (FileStream oStream = System.IO.File.OpenRead(strPath))
            {
                BinaryReader oReader = new BinaryReader(oStream);
                if (oStream.Length < 12 || "RIFF" != Encoding.ASCII.GetString(oReader.ReadBytes(4))) return 0;
                oReader.ReadUInt32();
                if ("WAVE" != Encoding.ASCII.GetString(oReader.ReadBytes(4))) return 0;

                uint nBytesPerSecond = 0;
                while (oStream.Position + 8 <= oStream.Length)
                {
                    string strChunk = Encoding.ASCII.GetString(oReader.ReadBytes(4));
                    uint nSize = oReader.ReadUInt32();
                    long nNext = oStream.Position + nSize + (nSize & 1);
                    if ("fmt " == strChunk && nSize >= 12)
                    {
                        oReader.ReadBytes(8);
                        nBytesPerSecond = oReader.ReadUInt32();
                    }
                    if ("data" == strChunk)
                        return (nBytesPerSecond > 0) ? 1000.0 * nSize / nBytesPerSecond : 0;
                    oStream.Position = nNext;
                }
            }
            return 0;
        }

        // Methods

        public bool Send(string strCommand)
        {
            try
            {
                return (mciSendString(strCommand, null) == 0);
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
                StringBuilder sbReturn = new StringBuilder(128);
                mciSendString(strCommand, sbReturn);
                return ulong.TryParse(sbReturn.ToString(), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out nValue);
            }
            catch
            {
            }
            return false;
        }
    }
}
