using System;
using System.Windows.Forms;

namespace MELSALIO.Classes.Hooks
{
    /// <summary>
    /// Watches the mouse and keyboard messages of this application's own thread, before any
    /// control gets them, and raises them as events. Mouse positions are in screen coordinates;
    /// presses report one click, double-clicks two, moves, releases and wheel turns none.
    /// </summary>
    public class UserActivityHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_MOUSEFIRST = 0x200;
        private const int WM_MOUSELAST = 0x20E;
        private const int WM_MOUSEWHEEL = 0x20A;

        public event KeyEventHandler KeyDown;
        public event MouseEventHandler OnMouseActivity;

        private bool m_bMouse = false;
        private bool m_bKeyboard = false;

        public UserActivityHook(bool bInstallMouseHook, bool bInstallKeyboardHook)
        {
            m_bMouse = bInstallMouseHook;
            m_bKeyboard = bInstallKeyboardHook;
            if (m_bMouse || m_bKeyboard) Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Removing a message filter cannot fail, so bThrowExceptions has nothing to throw.
        /// </summary>
        public void Stop(bool bUninstallMouseHook, bool bUninstallKeyboardHook, bool bThrowExceptions)
        {
            if (bUninstallMouseHook) m_bMouse = false;
            if (bUninstallKeyboardHook) m_bKeyboard = false;
            if (!m_bMouse && !m_bKeyboard) Application.RemoveMessageFilter(this);
        }

        public static bool IsPressedMouseLeft()
        {
            return (Control.MouseButtons & MouseButtons.Left) != 0;
        }

        /// <summary>
        /// A key is swallowed when a KeyDown handler marks it handled; mouse messages always go on.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m_bKeyboard && (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && null != KeyDown)
            {
                KeyEventArgs e = new KeyEventArgs((Keys)(m.WParam.ToInt64() & 0xFFFF) | Control.ModifierKeys);
                KeyDown(this, e);
                return e.Handled || e.SuppressKeyPress;
            }

            if (m_bMouse && m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST && null != OnMouseActivity)
            {
                MouseButtons eButton = MouseButtons.None;
                int nClicks = 0;
                // Down, up and double-click come in threes from 0x201: left, right, middle.
                if (m.Msg >= 0x201 && m.Msg <= 0x209)
                {
                    int n = m.Msg - 0x201;
                    eButton = (n / 3 == 0) ? MouseButtons.Left : (n / 3 == 1) ? MouseButtons.Right : MouseButtons.Middle;
                    nClicks = (n % 3 == 0) ? 1 : (n % 3 == 2) ? 2 : 0;
                }
                int nDelta = (m.Msg == WM_MOUSEWHEEL) ? (short)(m.WParam.ToInt64() >> 16) : 0;
                OnMouseActivity(this, new MouseEventArgs(eButton, nClicks, Control.MousePosition.X, Control.MousePosition.Y, nDelta));
            }
            return false;
        }
    }
}
