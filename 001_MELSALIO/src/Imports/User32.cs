/*
 * Gathers Win32 declarations: message, key and header constants, two structs laid out like their
 * native counterparts, and P/Invoke signatures into user32. Nothing here holds state. The pieces
 * fit together as in a list-view header update: LVM_GETHEADER yields the header handle, then an
 * HDITEM with mask HDI_FORMAT is read with HDM_GETITEM and written back with HDM_SETITEM through
 * SendMessageITEM.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
	public class User32
	{
	    /// <summary>
	    /// Sequential layout with Pack 4 keeps field offsets matching the native header item, and
	    /// the Unicode charset makes pszText marshal as a wide-character string.
	    /// </summary>
	    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
	    public struct HDITEM
	    {
		    /// <summary>
		    /// Selects which fields native code reads or fills; with HDI_FORMAT only fmt takes
		    /// part.
		    /// </summary>
		    public int mask;  
		    
		    public int cxy;  
		    
		    [MarshalAs(UnmanagedType.LPTStr)]
		    public string pszText;  
		    
		    public IntPtr hbm;  
		    
		    public int cchTextMax;
		    
		    public int fmt;  
		    
		    public int lParam ;  
		    
		    public int iImage;  
		    
		    public int iOrder;  
	    };
	    
      /// <summary>
      /// Two ints in order, matching the native x and y layout.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, Pack=4, CharSet=CharSet.Unicode)]
      public struct POINT
    {
	        public int x;
	        public int y;
    };

        /// <summary>
        /// EM_SETTARGETDEVICE and both EM_*SCROLLPOS messages are offsets from WM_USER, e.g. 0x0400
        /// + 221 = 0x04DD for EM_GETSCROLLPOS.
        /// </summary>
        public const int WM_USER = 0x0400;
        public const int WM_PAINT = 0x000F;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        public const int WM_VSCROLL = 0x0115;
        public const int EM_SETTARGETDEVICE = (WM_USER + 72);
        public const int EM_GETSCROLLPOS = (WM_USER + 221);
        public const int EM_SETSCROLLPOS = (WM_USER + 222);
        /// <summary>
        /// Virtual-key codes for GetKeyState.
        /// </summary>
        public const int VK_CONTROL = 17;
        public const int VK_UP = 38;
        public const int VK_DOWN = 40;
        public const int VK_NUMLOCK = 144;
        /// <summary>
        /// GetKeyState sets this low bit when a toggle key such as NumLock is on.
        /// </summary>
        public const short KS_ON = 0x0001;
        /// <summary>
        /// unchecked is needed because the high bit 0x8000 is cast into a short constant;
        /// GetKeyState results are tested against this bit for key down.
        /// </summary>
        public const short KS_KEYDOWN = unchecked((short)0x00008000);
        public const int HDI_FORMAT = 0x0004;
        public const int HDF_LEFT = 0x0000;
        /// <summary>
        /// Format flags combine with bitwise OR in fmt; HDF_STRING | HDF_SORTUP = 0x4400 gives text
        /// with an up sort arrow.
        /// </summary>
        public const int HDF_STRING = 0x4000;
        public const int HDF_SORTUP = 0x0400;
        public const int HDF_SORTDOWN = 0x0200;
        public const int LVM_GETHEADER = 0x0000101F;
        /// <summary>
        /// Header messages are 0x1200 plus an index, so get item is 0x120B and set item 0x120C.
        /// </summary>
        public const int HDM_GETITEM = 0x00001200 + 11;
        public const int HDM_SETITEM = 0x00001200 + 12;
    
        /// <summary>
        /// Passes a message on to the window procedure given in lpPrevWndFunc.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the failure code after a false return.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    
        [DllImport("user32", SetLastError = true)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    
        [DllImport("user32")]
        public static extern int SystemParametersInfo(int uAction,int uParam,string lpvParam, int fuWinIni);
    
        [DllImport("user32")]
        public static extern int DestroyIcon(IntPtr hIcon);
    
        [DllImport("user32")]
        public static extern IntPtr GetDC(IntPtr hwnd);
        
        /// <summary>
        /// The window handle given to GetDC, then the device context to release.
        /// </summary>
        [DllImport("user32")]
        public static extern void ReleaseDC(IntPtr hwnd, IntPtr dc);
        
        /// <summary>
        /// Two SendMessage overloads: one with int arguments, one with IntPtr arguments that stay
        /// pointer-sized in 64-bit processes.
        /// </summary>
        [DllImport("user32")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Binds the same SendMessage entry point with HDITEM by ref, so the struct is copied in
        /// and back out and HDM_GETITEM results reach the caller's variable.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessageITEM(IntPtr Handle, int msg, IntPtr wParam, ref HDITEM lParam);
        
        [DllImport("user32")]
        public static extern int PostMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        [DllImport("user32")]
        public static extern short GetKeyState(int nVirtKey);
        
        [DllImport("user32")]
        public static extern int LockWindowUpdate(IntPtr hwnd);

        /// <summary>
        /// System.Drawing.Point is passed by value as two ints, the same layout as the native
        /// POINT.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr WindowFromPoint(Point ptScreen);

        public User32()
		{
		}
	}
}
