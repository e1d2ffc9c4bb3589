using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
	/// <summary>
	/// Some useful P/Invoke functions from User32.dll
	/// </summary>
	public class User32
	{
		#region WM: Window Message Constants
		/// <summary>
		/// Messages defined by an application start at WM_USER.
		/// </summary>
		public const int WM_USER			= 0x0400;
		public const int WM_PAINT			= 0x000F;
		public const int WM_KEYDOWN			= 0x0100;
		public const int WM_KEYUP			= 0x0101;
		public const int WM_CHAR			= 0x0102;
		public const int WM_VSCROLL			= 0x0115;
		#endregion
		
		#region EM: Editable text field message Constants
		/// <summary>
		/// Messages for rich edit controls.
		/// </summary>
		public const int EM_SETTARGETDEVICE	= 0x0448;
		public const int EM_GETSCROLLPOS	= 0x04DD;
		public const int EM_SETSCROLLPOS	= 0x04DE;
		#endregion
		
		#region VK: Virtual-Key Constants
		public const int VK_CONTROL			= 0x11;
		public const int VK_UP				= 0x26;
		public const int VK_DOWN			= 0x28;
		public const int VK_NUMLOCK   		= 0x90;
		#endregion

		#region KS: Keyboard-State Constants
		/// <summary>
		/// The low bit of GetKeyState is the toggle state of keys such as VK_NUMLOCK.
		/// </summary>
		public const short KS_ON			= (short)0x01;
		public const short KS_KEYDOWN		= unchecked((short)0x8000);
		#endregion
		
		#region ListViewHeader Constants
		public const int HDI_FORMAT			= 0x04;
		public const int HDF_LEFT			= 0x00;
		public const int HDF_STRING			= 0x4000;
		/// <summary>
		/// Set in HDITEM.fmt to show a sort arrow in a column header.
		/// </summary>
		public const int HDF_SORTUP			= 0x0400;
		public const int HDF_SORTDOWN		= 0x0200;
		#endregion
		
		#region Common Controls...
		/// <summary>
		/// LVM_ and HDM_ messages are offsets from the list view base 0x1000 and the header base
		/// 0x1200.
		/// </summary>
		public const int LVM_GETHEADER		= (0x1000 + 31);
		public const int HDM_GETITEM		= (0x1200 + 11);
		public const int HDM_SETITEM		= (0x1200 + 12);
		#endregion
		
		#region P/Invoke: USER32.DLL...
		/// <summary>
		/// Overload for values that fit in 32 bits; the IntPtr overload below carries pointer-sized
		/// values.
		/// </summary>
		[ DllImport( "user32", EntryPoint = "SendMessage" ) ]
		public static extern int SendMessage(
				IntPtr hwnd,
				int wMsg,
				int wParam,
				int lParam
		);
		
		[ DllImport( "user32.dll", EntryPoint = "SendMessage" ) ]
		public static extern IntPtr SendMessage(
				IntPtr hWnd,
				uint Msg,
				IntPtr wParam,
				IntPtr lParam
		);
		
		/// <summary>
		/// Posts a message for processing.
		/// </summary>
		/// <param name="hwnd">Pointer to the window whose messages to fetch.</param>
		/// <param name="wMsg">Specifies the message to be retrieved.</param>
		/// <param name="wParam">Specifies the integer value for wParam.</param>
		/// <param name="lParam">Specifies the integer value for lParam.</param>
		/// <returns>Nonzero if successful. Zero otherwise.</returns>
		[ DllImport( "user32", EntryPoint = "PostMessage" ) ]
		public static extern int PostMessage(
				IntPtr hwnd,
				int wMsg,
				int wParam,
				int lParam
		);
		
		/// <summary>
		/// Retrieves the status of the specified virtual key.
		/// </summary>
		/// <param name="nVirtKey">Specifies a virtual key.</param>
		[ DllImport ( "user32" ) ]
		public static extern short GetKeyState(
				int nVirtKey
		);
		
		/// <summary>
		/// Retrieves a handle to the device context (DC) for the client area of a specified window or for the entire screen.
		/// </summary>
		/// <param name="hwnd">Handle to the window for which to retrieve the device context.</param>
		/// <returns>Handle to the device context for the specified window's client area.</returns>
		[ DllImport( "user32" ) ]
		public static extern IntPtr GetDC(
				IntPtr hwnd
		);
		
		/// <summary>
		/// Releases the device context from the device context cache.
		/// </summary>
		/// <param name="hwnd">Handle to the window whose device context is released.</param>
		/// <param name="dc">Device context to release.</param>
		[ DllImport( "user32" ) ]
		public static extern void ReleaseDC(
				IntPtr hwnd,
				IntPtr dc
		);
		
		/// <summary>
		/// Passing IntPtr.Zero unlocks the locked window.
		/// </summary>
		[ DllImport( "user32", EntryPoint = "LockWindowUpdate" ) ] 
		public static extern int LockWindowUpdate(
				IntPtr hwnd
		);
		
		[ DllImport( "user32", EntryPoint = "WindowFromPoint" ) ]
		public static extern IntPtr WindowFromPoint(
				Point ptScreen
		);
		
		[ DllImport( "user32", EntryPoint = "ShowWindow" ) ] 
		public static extern bool ShowWindow(
				IntPtr hWnd,
				int nCmdShow
		);
		
		[ DllImport( "user32", EntryPoint = "SetForegroundWindow" ) ] 
		public static extern bool SetForegroundWindow(
				IntPtr hWnd
		);
		
		[ DllImport( "user32", EntryPoint = "SystemParametersInfo" ) ]
		public static extern int SystemParametersInfo(
				int uAction,
				int uParam,
				string lpvParam,
				int fuWinIni
		);
		
		[ DllImport( "user32", EntryPoint = "DestroyIcon" ) ]
		public static extern int DestroyIcon(
				IntPtr hIcon
		);
		
		/// <summary>
		/// Sequential layout matches the native POINT: two 32-bit ints, x then y.
		/// </summary>
		[ StructLayout( LayoutKind.Sequential ) ]
		public struct POINT 
		{
			public int x;
			public int y;
		}
		
		[ DllImport("user32", EntryPoint = "CallWindowProc" ) ]
		public static extern IntPtr CallWindowProc(
				IntPtr lpPrevWndFunc,
				IntPtr hWnd,
				uint Msg,
				IntPtr wParam,
				IntPtr lParam
		);
		
		
		/// <summary>
		/// Passes HDITEM by reference for HDM_GETITEM and HDM_SETITEM; HDI_FORMAT in mask selects
		/// the fmt field.
		/// </summary>
		[ DllImport("user32.dll", EntryPoint = "SendMessage") ]
		public static extern IntPtr SendMessageITEM(
				IntPtr Handle,
				int msg,
				IntPtr wParam,
				ref HDITEM lParam
		);
		
		/// <summary>
		/// Field order and types must match the native HDITEM layout, so do not reorder them;
		/// CharSet.Auto picks Unicode marshalling for pszText on current Windows.
		/// </summary>
		[ StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
		public struct HDITEM
		{
			public int mask;
			public int cxy;
			[ MarshalAs ( UnmanagedType.LPTStr ) ]public string pszText;
			public IntPtr hbm;
			public int cchTextMax;
			public int fmt;
			public int lParam;
			public int iImage;
			public int iOrder;
		}
		#endregion
	}
}
