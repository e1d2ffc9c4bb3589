/*
 * Drives the inherited one-item-at-a-time loader from a lowest-priority background thread started
 * in the constructor, in batches of up to five items under a lock on the loader.
 */
using System.Threading;

namespace MELSALIO.MediaPlayer.Classes {
	public class MediaInfoAsyncLoader : MediaInfoSyncLoader {
		public bool Active {
			get {
				return m_bActive;
			}
			set {
				if (m_bActive == value)	return;
				m_bActive = value;
				if (m_bActive) m_oThread.Start(this);
			}
		}

		private bool		m_bActive	= false;
		private Thread		m_oThread	= new Thread(new ParameterizedThreadStart(ProcessAsync));

		public MediaInfoAsyncLoader(MediaLibrary oLibrary) : base(oLibrary) {
			m_oThread.Priority	= ThreadPriority.Lowest;
			Active				= true;
		}

		private static void ProcessAsync(object oParam) {
			try {
				if (null == oParam) return;
				MediaInfoAsyncLoader	oLoader	= (MediaInfoAsyncLoader) oParam;

				int	nLoops	= 0;
				// Each pass sleeps 5 ms, so the option is rechecked after 200 passes, at least
				// about one second; the thread also ends once Active is set to false.
				while (oLoader.Active) {
					lock (oLoader) {
						for (int i = 0; (i < 5) && oLoader.Active; i++) {
							try {
								oLoader.ProcessSync();
							} catch {
							}
						}
					}
					Thread.Sleep(5);

					nLoops++;
					if (nLoops >= 200) {
						if (!Options.Main.LibraryLoadFileInfo) {
							break;
						}
						nLoops	= 0;
					}
				}
			} catch {
			}
		}
	}
}
