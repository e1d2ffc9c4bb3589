/*
 * Drives playback of one File through the shared Core with play, pause, seek and stop commands,
 * and tracks whether playback has started and whether it is paused. Open and Close only bind or
 * drop the File and reset both flags. They send nothing, so the File must be opened on its own
 * before Play does anything. Every play command goes through SendPlay, which adds the loop option.
 */
using System.Globalization;

namespace MELSALIO.Controls.MediaPlayer.Players.MCI.Classes
{
    public class Player
    {
        /// <summary>
        /// Read at each SendPlay, so a change takes effect at the next play, seek or resume.
        /// </summary>
        private bool m_bPlaybackLoop = false;
        private bool m_bPlaybackPlaying = false;
        private bool m_bPlaybackPaused = false;
        private Core m_oCore = null;
        private File m_oFile = null;

        // Properties

        public bool PlaybackLoop
        {
            get { return m_bPlaybackLoop; }
            set { m_bPlaybackLoop = value; }
        }
        public bool PlaybackPlaying { get { return m_bPlaybackPlaying; } }
        public bool PlaybackPaused { get { return m_bPlaybackPaused; } }

        // Constructor

        public Player(Core oCore)
        {
            m_oCore = oCore;
            m_oFile = null;
        }

        // Methods

        public bool Open(File oFile)
        {
            // No command is sent; whether the File is open is checked only when a playback method
            // runs.
            m_oFile = oFile;
            m_bPlaybackPlaying = false;
            m_bPlaybackPaused = false;
            return true;
        }

        public bool Close()
        {
            m_oFile = null;
            m_bPlaybackPlaying = false;
            m_bPlaybackPaused = false;
            return true;
        }

        public bool Seek(ulong nPosition)
        {
            if (m_oFile == null || null == m_oCore) return false;
            // The target must lie strictly before the end. With a Duration of 5000, a seek to 4999
            // is sent but a seek to 5000 is refused.
            if (!m_oFile.Opened || nPosition >= m_oFile.Duration) return false;
            if (!m_oCore.Send("seek " + m_oFile.Name + " to " + nPosition.ToString(NumberFormatInfo.InvariantInfo))) return false;
            // An MCI seek leaves the device stopped, so playback is restarted when it was playing
            // and the user did not pause.
            if (m_bPlaybackPlaying && !m_bPlaybackPaused)
            {
                // When paused or not yet started, the device stays stopped at the new position.
                if (!SendPlay()) return false;
            }
            return true;
        }

        public bool Play()
        {
            if (m_oFile == null || null == m_oCore) return false;
            if (!m_oFile.Opened) return false;
            // First Play after Open or Stop: marks playback as started.
            if (!m_bPlaybackPlaying)
            {
                m_bPlaybackPlaying = true;
                // A Pause before this first play held nothing that a resume would continue.
                m_bPlaybackPaused = false;
                return SendPlay();
            }
            // Already playing and not paused: play is sent again.
            if (!m_bPlaybackPaused)
            {
                // A device that ran to its end plays again from the start.
                if (m_oFile.Position >= m_oFile.Duration) m_oCore.Send("seek " + m_oFile.Name + " to start");
                return SendPlay();
            }
            // Paused: clears the flag and resumes from the current position.
            m_bPlaybackPaused = false;
            return SendPlay();
        }

        public bool Pause()
        {
            if (m_oFile == null || null == m_oCore) return false;
            if (!m_oFile.Opened) return false;
            // Pause toggles, so a second call resumes. A Pause before the first Play sets the flag
            // and sends pause, and Play then clears the flag.
            if (!m_bPlaybackPaused)
            {
                m_bPlaybackPaused = true;
                // The flag is set before the command, so it stays true even if pause fails.
                return m_oCore.Send("pause " + m_oFile.Name);
            }
            m_bPlaybackPaused = false;
            return SendPlay();
        }

        /// <summary>
        /// Every "play" carries REPEAT while looping, so a resume or a seek keeps the loop.
        /// </summary>
        private bool SendPlay()
        {
            return m_oCore.Send("play " + m_oFile.Name + (m_bPlaybackLoop ? " REPEAT" : ""));
        }

        public bool Stop()
        {
            if (m_oFile == null || null == m_oCore) return false;
            if (!m_oFile.Opened) return false;

            // Stop before playback has started sends nothing and reports success.
            if (!m_bPlaybackPlaying) return true;
            m_bPlaybackPlaying = false;
            m_bPlaybackPaused = false;
            // Seeking to the start before stopping makes the next Play begin at position 0.
            if (!m_oCore.Send("seek " + m_oFile.Name + " to start")) return false;
            if (!m_oCore.Send("stop " + m_oFile.Name)) return false;
            return true;
        }
    }
}
