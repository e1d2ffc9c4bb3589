/*
 * Reads extended file details such as name, size, dates and media tags by turning a pipe-delimited
 * string from Main.GetInfo into a Hashtable keyed by ExtendedInfoTypes. A per-OS table maps the
 * numeric column index in that string to a type; the table is chosen once and cached in a static
 * field. AsyncInfo runs the same lookup on its own thread and is polled through Open, while
 * GetFileInfoAsync waits on a delegate call up to a timeout. Errors are swallowed throughout, and
 * callers get null instead.
 */
using MELSALIO.Classes.OS;
using static MELSALIO.Imports.MediaPlayerCore;
using System;
using System.Collections;
using MELSALIO.Imports;

namespace MELSALIO.IO.Info.Extended {
	public class ExtendedInfo {
		public string Name = "";
		public string Value = "";
		public ExtendedInfo(string sName, string sValue) {
			Name = sName;
			Value = sValue;
		}
	};

	public class ExtenderInfoReader {

		#region Static Methods

		/// <summary>
		/// Cached column-to-type map; it stays null on any OS without a table, so GetFileInfo
		/// returns null for every call there.
		/// </summary>
		private static Hashtable m_oKeyMap = null;

		public static Hashtable GetFileInfo(string sFilePath) {
			try {

				string sResult = Main.GetInfo(sFilePath);
				if(null == sResult || sResult.Length < 1) return null;
				
				if(null == m_oKeyMap) {
					if(OsVersion.Main.Type == OsTypes.WinXP || OsVersion.Main.Type == OsTypes.Win2003) m_oKeyMap = GetKeyMapWinXP();
					if(OsVersion.Main.Type == OsTypes.Win2000) m_oKeyMap = GetKeyMapWin2000();
					if(OsVersion.Main.Type == OsTypes.WinVista) m_oKeyMap = GetKeyMapVista();
				}

				if(null == m_oKeyMap) return null;

				// Fields come in triples of column index, display name and value. For example,
				// "0|Name|a.mp3|1|Size|3 KB" yields FileName from i=2 and FileSize from i=5. A
				// trailing incomplete triple is dropped because i must stay below the length.
				string[] sFields = sResult.Split('|');
				Hashtable oResult = new Hashtable();
				oResult.Add(ExtendedInfoTypes.FilePath, new ExtendedInfo("Path", sFilePath));
				for(int i = 2; i < sFields.Length; i+=3) {
		
					try {
						object oKey = m_oKeyMap[sFields[i - 2]];
						if(null == oKey) continue;
						// A type that repeats makes Hashtable.Add throw; the inner catch skips it,
						// so the first occurrence is the one kept.
						oResult.Add(oKey, new ExtendedInfo(sFields[i - 1], sFields[i]));
					} catch {
					}
		
				}
				return oResult;

			} catch {
			}
			return null;
		}



		/// <summary>
		/// Column numbers differ by OS: here Title is column 10, while the Windows 2000 and Vista
		/// maps use 11 and 21.
		/// </summary>
		private static Hashtable GetKeyMapWinXP() {
			Hashtable oKeyMap = new Hashtable();
			oKeyMap.Add("0",  ExtendedInfoTypes.FileName);              
			oKeyMap.Add("1",  ExtendedInfoTypes.FileSize); 
			
			oKeyMap.Add("3",  ExtendedInfoTypes.FileDateModified); 
			oKeyMap.Add("4",  ExtendedInfoTypes.FileDateCreated); 
			oKeyMap.Add("5",  ExtendedInfoTypes.FileDateAccessed); 
 			
			oKeyMap.Add("10", ExtendedInfoTypes.MediaTitle);   
			oKeyMap.Add("16", ExtendedInfoTypes.MediaArtist);    
			oKeyMap.Add("17", ExtendedInfoTypes.MediaAlbum);    
			oKeyMap.Add("18", ExtendedInfoTypes.MediaYear);      
			oKeyMap.Add("19", ExtendedInfoTypes.MediaTrack);      
			oKeyMap.Add("20", ExtendedInfoTypes.MediaGenre);   
			oKeyMap.Add("21", ExtendedInfoTypes.MediaDuration);      

			return oKeyMap;
		}

		private static Hashtable GetKeyMapWin2000() {
			Hashtable oKeyMap = new Hashtable();
			oKeyMap.Add("0",  ExtendedInfoTypes.FileName);   
			oKeyMap.Add("1",  ExtendedInfoTypes.FileSize); 
			
			oKeyMap.Add("3",  ExtendedInfoTypes.FileDateModified); 
			oKeyMap.Add("6",  ExtendedInfoTypes.FileDateCreated); 
			oKeyMap.Add("7",  ExtendedInfoTypes.FileDateAccessed); 
 						
			oKeyMap.Add("10", ExtendedInfoTypes.MediaArtist);    
			oKeyMap.Add("11", ExtendedInfoTypes.MediaTitle);   
			oKeyMap.Add("33", ExtendedInfoTypes.MediaDuration);      

			return oKeyMap;
		}

		private static Hashtable GetKeyMapVista() {
			Hashtable oKeyMap = new Hashtable();
			oKeyMap.Add("0",  ExtendedInfoTypes.FileName);   
			oKeyMap.Add("1",  ExtendedInfoTypes.FileSize); 
			
			oKeyMap.Add("3",  ExtendedInfoTypes.FileDateModified); 
			oKeyMap.Add("4",  ExtendedInfoTypes.FileDateCreated); 
			oKeyMap.Add("5",  ExtendedInfoTypes.FileDateAccessed); 

			oKeyMap.Add("13",  ExtendedInfoTypes.MediaArtist);              
			oKeyMap.Add("14", ExtendedInfoTypes.MediaAlbum);    
			oKeyMap.Add("15", ExtendedInfoTypes.MediaYear);      
			oKeyMap.Add("16", ExtendedInfoTypes.MediaGenre);   
			oKeyMap.Add("21", ExtendedInfoTypes.MediaTitle);   
			oKeyMap.Add("36", ExtendedInfoTypes.MediaDuration);      

			return oKeyMap;
		}

		public class AsyncInfo {

			public string FilePath = "";
			public string Result = "";
			private System.Threading.Thread m_oThread = null;

			/// <summary>
			/// Polling protocol: the first call starts the worker and returns false, and later
			/// calls return true once the thread has stopped. GetInfo clears the thread, so the
			/// next Open starts a new lookup.
			/// </summary>
			public bool Open(string sFilePath) {
				try {
					if(m_oThread == null) {
						FilePath = sFilePath;
						m_oThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadAsyncInfo));
						m_oThread.Start(this);
						return false;
					}
					return m_oThread.ThreadState == System.Threading.ThreadState.Stopped;
				} catch {
				}
				return false;
			}

			public FileInformation GetInfo() {
				try {
					m_oThread = null;
					if(null == this.Result || Result.Length < 1) return null;
					FileInformation oFileInfo = new FileInformation();
					// Result is written by the worker thread and is only read after Open has
					// reported the thread as stopped.
					oFileInfo.AddFromString(Result, '|');
					return oFileInfo;
				} catch {
				}
				return null;
			}

			private static void ThreadAsyncInfo(object oParam) {
				try {
					// The new thread initializes COM before the lookup runs on it.
					Ole32.CoInitialize(IntPtr.Zero);
					AsyncInfo oAsyncInfo = (AsyncInfo)oParam;
					if(null == oAsyncInfo) return;
					oAsyncInfo.Result = Main.GetInfo(oAsyncInfo.FilePath);
				} catch {
				}
			}

		}

      	#endregion

		#region Async Static Methods
                             
        private delegate Hashtable GetFileInfoAsyncDelegate(string sFilePath);

        /// <summary>
        /// Polls every 10 ms until nTimeout milliseconds have passed. For nTimeout=25, checks
        /// happen at about 10, 20 and 30 ms, then null is returned. A value of zero or less returns
        /// null without checking.
        /// </summary>
        public static Hashtable GetFileInfoAsync(string sFilePath, int nTimeout) {

			try {

				GetFileInfoAsyncDelegate oDelegate = new GetFileInfoAsyncDelegate(GetFileInfo);
				IAsyncResult oResult = oDelegate.BeginInvoke(sFilePath, null, null);
				int nCurrentTimeout = 0;
				while(nCurrentTimeout < nTimeout) {
					System.Threading.Thread.Sleep(10);
					if(oResult.IsCompleted) return oDelegate.EndInvoke(oResult);
					nCurrentTimeout+=10;
				}

			} catch {
			}

			return null;
		}

		#endregion

	}
}
