// Stand-in for user32 (Imports/User32.cs in both programs), compiled off Windows, where user32 cannot be
// called. It holds only the members that compiled code calls, done on the managed windows and pointers.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MELSALIO.Imports
{
	public class User32
	{
		private delegate IntPtr WindowProc( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );
		
		/// <summary>
		/// Calls the function behind the pointer with the window procedure's arguments; a null pointer
		/// does nothing and answers 0, as on Windows.
		/// </summary>
		public static IntPtr CallWindowProc( IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam )
		{
			if ( IntPtr.Zero == lpPrevWndFunc )
				return IntPtr.Zero;
			// Mono hands back the managed delegate that the pointer was made from, whatever its type.
			Delegate oProc = Marshal.GetDelegateForFunctionPointer( lpPrevWndFunc, typeof( WindowProc ) );
			return (IntPtr)oProc.DynamicInvoke( hWnd, Msg, wParam, lParam );
		}
		
		/// <summary>
		/// The handle of the innermost visible managed control under the screen point, else IntPtr.Zero.
		/// </summary>
		public static IntPtr WindowFromPoint( Point ptScreen )
		{
			for ( int i = Application.OpenForms.Count - 1; i >= 0; i-- ) {
				Control oControl = Application.OpenForms[ i ];
				if ( !oControl.Visible || !oControl.Bounds.Contains( ptScreen ) )
					continue;
				Control oChild;
				while ( null != ( oChild = oControl.GetChildAtPoint( oControl.PointToClient( ptScreen ), GetChildAtPointSkip.Invisible ) ) )
					oControl = oChild;
				return oControl.Handle;
			}
			return IntPtr.Zero;
		}
		
		/// <summary>
		/// Hides (SW_HIDE) or shows and restores the managed form behind the handle.
		/// </summary>
		public static bool ShowWindow( IntPtr hWnd, int nCmdShow )
		{
			Form oForm = Control.FromHandle( hWnd ) as Form;
			if ( null == oForm )
				return false;
			bool bWasVisible = oForm.Visible;
			if ( 0 == nCmdShow ) {
				oForm.Hide();
				return bWasVisible;
			}
			// SW_RESTORE and the other showing commands bring the window back in its normal state.
			if ( FormWindowState.Minimized == oForm.WindowState )
				oForm.WindowState = FormWindowState.Normal;
			oForm.Show();
			return bWasVisible;
		}
		
		public static bool SetForegroundWindow( IntPtr hWnd )
		{
			Form oForm = Control.FromHandle( hWnd ) as Form;
			if ( null == oForm )
				return false;
			oForm.Activate();
			return true;
		}
	}
}
