/*
 * Detects whether another process with the same process name is already running. If so, that
 * process's main window, when it has one, is restored and brought to the front, and false is
 * returned; otherwise the result is true.
 */
using System;
using System.Diagnostics;

namespace MELSALIO.Classes.SingleInstance
{
    /*  Detector
     *  单应用进程实例检测。
     */
    public class Detector
    {
        /// <summary>
        /// ShowWindow command that restores a minimised or maximised window to its normal size.
        /// </summary>
        private const int SW_RESTORE = 9;

        public static bool IsInstanceFirst()
        {
            try
            {
                //  当前应用进程。
                Process oProcess = Process.GetCurrentProcess();
                //  查找所有同名进程。
                Process[] oProcesses = Process.GetProcessesByName(oProcess.ProcessName);
                if (null != oProcesses)
                {
                    for (int i = 0; i < oProcesses.Length; i++)
                    {
                        if (oProcesses[i].Id != oProcess.Id)
                        {
                            IntPtr hWnd = oProcesses[i].MainWindowHandle;
                            if (hWnd != IntPtr.Zero)
                            {
                                //  激活该窗口。
                                Imports.User32.ShowWindow(hWnd, SW_RESTORE);
                                Imports.User32.SetForegroundWindow(hWnd);
                            }
                            // The first other process found decides the result, even when it has
                            // no main window to activate.
                            return false;
                        }
                    }
                }
            }
            catch
            {
            }
            // No other process, or an error while listing processes, counts as being the first
            // instance.
            return true;
        }
    }
}
