/*
 * Wraps four MCI helper objects that share one core: a file object that opens the media under an
 * alias, and a player and a volume object bound to that file. Open must succeed before Play,
 * Pause, Stop, Seek or the volume settings have anything to act on, and Close detaches the helpers
 * in reverse order. Members first check that the helpers exist, and they turn exceptions into
 * false, 0.0 or a default value instead of throwing.
 */
namespace MELSALIO.Controls.MediaPlayer.Players.MCI {
	public class AudioPlayer : MELSALIO.Controls.MediaPlayer.Visualizations.VisRenderer, MediaPlayerBase {
		/// <summary>
		/// False after a failed constructor, because all four helpers are then null; it does not
		/// say whether a file is open.
		/// </summary>
		public bool IsValid {
			get {
				return (m_oCore != null) && (m_oFile != null) && (m_oPlayer != null) &&
					(null != m_oVolume);
			}
		}

		public bool IsPaused {
			get {
				if (!IsValid)	return false;
				return m_oPlayer.PlaybackPaused;
			}
		}

		public double Position {
			get {
				try {
					if (null != m_oFile)	return m_oFile.Position;
				} catch {
				}
				return 0.0;
			}
			set {
				Seek(value);
			}
		}

		public double Duration {
			get {
				try {
					if (null != m_oFile)	return m_oFile.Duration;
				} catch {
				}
				return 0.0;
			}
		}

		public bool VolumeMuteAll {
			get {
				try {
					if (null == m_oVolume)	return false;
					return m_oVolume.MuteAll;
				} catch {
				}
				return false;
			}
			set {
				try {
					if (null == m_oVolume) return;
					m_oVolume.MuteAll = value;
				} catch {
				}
			}
		}

		/// <summary>
		/// Like treble and bass below, reads return 1000 when there is no volume object or the call
		/// throws, and writes are then dropped.
		/// </summary>
		public int VolumeVolumeTotal {
			get {
				try {
					if (null == m_oVolume)	return 1000;
					return m_oVolume.VolumeTotal;
				} catch {
				}
				return 1000;
			}
			set {
				try {
					if (null == m_oVolume) return;
					m_oVolume.VolumeTotal = value;
				} catch {
				}
			}
		}

		public int VolumeTreble {
			get {
				try {
					if (null == m_oVolume)	return 1000;
					return m_oVolume.VolumeTreble;
				} catch {
				}
				return 1000;
			}
			set {
				try {
					if (null == m_oVolume) return;
					m_oVolume.VolumeTreble = value;
				} catch {
				}
			}
		}

		public int VolumeBass {
			get {
				try {
					if (null == m_oVolume)	return 1000;
					return m_oVolume.VolumeBass;
				} catch {
				}
				return 1000;
			}
			set {
				try {
					if (null == m_oVolume) return;
					m_oVolume.VolumeBass = value;
				} catch {
				}
			}
		}

		/// <summary>
		/// If creating any helper throws, all four are reset to null, so one missing helper
		/// disables the whole player rather than leaving it half built.
		/// </summary>
		public AudioPlayer() : base() {
			try {
				m_oCore					= new MCI.Classes.Core();
				m_oFile					= new MCI.Classes.File(m_oCore);
				m_oPlayer				= new MCI.Classes.Player(m_oCore);
				m_oVolume				= new MCI.Classes.Volume(m_oCore);
			} catch {
				m_oCore					= null;
				m_oFile					= null;
				m_oPlayer				= null;
				m_oVolume				= null;
			}
		}

		public bool Open(string strFilePath) {
			if (!IsValid)	return false;

			try {

				// The counter is static, so each Open in the process gets a new alias, e.g.
				// SEMediaPlayer1 then SEMediaPlayer2, even across instances; it advances even when
				// the open fails.
				m_nMediaIndex++;
				string strAlias	= "SEMediaPlayer" + 
					m_nMediaIndex.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

				if (!m_oFile.Open(strFilePath, strAlias, null)) {
					return false;
				}
				// Player and volume are bound only after the file opened, and MediaFile is set
				// only on success.
				m_oPlayer.Open(m_oFile);
				m_oVolume.Open(m_oFile);
				MediaFile				= strFilePath;
				return true;

			} catch {
			}
			return false;
		}

		public bool Close() {
			if (IsValid) {
				m_oVolume.Close();
				m_oPlayer.Close();
				m_oFile.Close();
			}
			return true;
		}

		public bool Play() {
			if (!IsValid)	return false;
			return m_oPlayer.Play();
		}

		public bool Pause() {
			if (!IsValid)	return false;
			return m_oPlayer.Pause();
		}

		public bool Stop() {
			if (!IsValid)	return false;
			return m_oPlayer.Stop();
		}

		public bool Seek(double dPosition) {
			try {
				if ((m_oPlayer == null) || (null == m_oFile)) return false;
			
				// Negative positions become 0 and positions at or past the end are clamped to the
				// file's duration; the cast truncates fractions, e.g. 1234.9 becomes 1234.
				ulong	ulPosition	= 0;
				if (dPosition < 0.0)	ulPosition	= 0;
				else					ulPosition	= (ulong) dPosition;

				if (ulPosition >= m_oFile.Duration)		ulPosition	= m_oFile.Duration;
				return m_oPlayer.Seek(ulPosition);
			} catch {
			}
			return false;
		}

		private Classes.Core					m_oCore				= null;
		private Classes.File					m_oFile				= null;
		private Classes.Player					m_oPlayer			= null;
		private Classes.Volume					m_oVolume			= null;

		private static int	m_nMediaIndex		= 0;
	}
}
