/*
 * Maps the running platform and its major and minor version numbers to an OsTypes value, computed
 * once per instance in the constructor and once for the shared Main instance.
 */
using System;

namespace MELSALIO.Classes.OS
{
	public class OsVersion
	{
		public OsTypes	Type = OsTypes.Unknown;
		
		public OsVersion()
		{
			Type = GetOsType();
		}
		
		#region Implementation
		
		/// <summary>
		/// Checks the platform first, then the version numbers. Unix, unlisted versions and any
		/// exception give Unknown. For example, Win32NT 6.1 gives Win7 and 6.2 gives Unknown, while
		/// NT 4 gives WinNT4 whatever its minor number.
		/// </summary>
		public OsTypes GetOsType()
		{
			try {
				PlatformID nPlatform = Environment.OSVersion.Platform;
				if (nPlatform == PlatformID.Unix) return OsTypes.Unknown;
				if (nPlatform == PlatformID.Win32S) return OsTypes.Win32s;
				if (nPlatform == PlatformID.WinCE) return OsTypes.WinCE;
				
				int nMajorVersion = Environment.OSVersion.Version.Major;
				int nMinorVersion = Environment.OSVersion.Version.Minor;
				
				if (nPlatform == PlatformID.Win32Windows) {
					if (nMajorVersion != 4) return OsTypes.Unknown;
					
					if (nMinorVersion == 0) return OsTypes.Win95;
					if (nMinorVersion == 10) return OsTypes.Win98;
					if (nMinorVersion == 90) return OsTypes.WinME;
					
				} else if (nPlatform == PlatformID.Win32NT) {
					if (nMajorVersion == 3) {
						if (nMinorVersion == 5) return OsTypes.WinNT35;
						if (nMinorVersion == 51) return OsTypes.WinNT351;
					}
					if (nMajorVersion == 4) return OsTypes.WinNT4;
					if (nMajorVersion == 5) {
						if (nMinorVersion == 0) return OsTypes.Win2000;
						if (nMinorVersion == 1) return OsTypes.WinXP;
						if (nMinorVersion == 2) return OsTypes.Win2003;
					}
					if (nMajorVersion == 6) {
						if (nMinorVersion == 0) return OsTypes.WinVista;
						if (nMinorVersion == 1) return OsTypes.Win7;
					}
				}
				
			} catch {}
			
			return OsTypes.Unknown;
		}
		#endregion
		
		#region Static Resources
		
		/// <summary>
		/// Built once, when the type is first used.
		/// </summary>
		public static OsVersion	Main = new OsVersion();
		
		#endregion
	}
}
