namespace MELSALIO.Classes.OS
{
	/// <summary>
	/// Operating systems told apart by OsVersion.
	/// </summary>
	public enum OsTypes
	{
		Unknown,
		Win32s,
		WinCE,
		Win95,
		Win98,
		WinME,
		WinNT35,
		WinNT351,
		WinNT4,
		Win2000,
		WinXP,
		Win2003,
		WinVista,
		Win7
	}
}
