/*
 * Hosts a COM ActiveX player control inside Windows Forms by deriving from AxHost. It exposes a
 * small set of guarded calls: load a movie, play, pause, call a function, read a timeline
 * property, and get or set the background color. AxHost creates the control from the CLSID passed
 * to the constructor and then calls AttachInterfaces, which wraps the raw control as IFlashPlayer;
 * until that succeeds, every method returns a neutral value. The four Raise methods re-publish the
 * player callbacks that FlashPlayerEventMulticaster delivers as .NET events. Every call into the
 * control swallows exceptions, so a failure shows only as false, 0 or an empty string.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using MELSALIO.Classes;
using MELSALIO.Classes.Wrappers.COM;

namespace MELSALIO.Controls.MediaPlayer.Players.SWF
{
    namespace Classes
    {
        //******************************************************************************
        // 
        //******************************************************************************
        public class FlashPlayerHost : AxHost
        {
            //**************Event Dispatching ****************************/
            public event FlashCallHandler FlashCall = null;

            // Just a double map, even though we are already connected to the event above
            public void RaiseFlashCall(string sRequest)
            {
                // An event with no subscribers is null, so raising is skipped rather than invoking
                // a null delegate; the other three Raise methods follow the same pattern.
                if (null == FlashCall)
                    return;

                FlashCall(sRequest);
            }

            /// <summary>
            /// Each event here is paired with a Raise method that FlashPlayerEventMulticaster calls
            /// when the COM control fires the matching callback.
            /// </summary>
            public event FSCommandHandler FSCommand = null;

            public void RaiseFSCommand(string sCommand, string sArgs)
            {
                if (null == FSCommand)
                    return;

                FSCommand(sCommand, sArgs);
            }

            public event OnProgressHandler OnProgress = null;

            public void RaiseOnProgress(int nPercentDone)
            {
                if (null == OnProgress)
                    return;

                OnProgress(nPercentDone);
            }

            public event OnReadyStateChangeHandler OnReadyStateChange = null;

            public void RaiseOnReadyStateChange(int nNewState)
            {
                if (null == OnReadyStateChange)
                    return;

                OnReadyStateChange(nNewState);
            }

            //**************Compile Time Fields ****************************/
            public static string[] c_strGIUDs = new String[] { "D27CDB6E-AE6D-11CF-96B8-444553540000" };

            //**************Public Interface ******************************/
            // Delegate Types
            public delegate void FSCommandHandler(string sCommand, string sArgs);
            public delegate void FlashCallHandler(string sRequest);
            public delegate void OnProgressHandler(int nPercentDone);
            public delegate void OnReadyStateChangeHandler(int nNewState);

            //******************************************************************************
            //
            //******************************************************************************
            public bool IsValid
            {
                // True only after AttachInterfaces has wrapped the control; it stays false if the
                // wrap failed or the control has not been created yet.
                get { return (null != m_oControl); }
            }

            //**************Private members ********************************/
            private IFlashPlayer m_oControl = null;

            //******************************************************************************
            // Use this property to set the background color of the Flash Player object.
            //****************************************************************************** 
            public int BackgroundColor
            {
                get
                {
                    try
                    {
                        // Reads go straight to the control. With no control, or on a COM error,
                        // the getter reports 0, which looks the same as a real 0 color value.
                        if (null != m_oControl)
                            return m_oControl.BackgroundColor;
                    }
                    catch
                    {
                    }

                    return 0;
                }

                set
                {
                    try
                    {
                        // Writes are ignored when the control is missing, and a failing write is
                        // swallowed, so the caller gets no sign that the color was not applied.
                        if (null != m_oControl)
                            m_oControl.BackgroundColor = value;
                    }
                    catch
                    {
                    }
                }
            }

            //******************************************************************************
            // Use this method to load a Flash movie inside the Flash Player control.
            //******************************************************************************
            public bool Open(string strFullName)
            {
                // Each public call first checks for the wrapped control, so nothing is sent before
                // AttachInterfaces has succeeded.
                if (null == m_oControl)
                    return false;

                try
                {
                    // LoadMovie is called with 0 as its first argument and the given path. True
                    // means only that the call did not throw, not that the movie finished loading.
                    m_oControl.LoadMovie(0, strFullName);
                    return true;
                }
                catch
                {
                }

                return false;
            }

            //******************************************************************************
            // Use this method when you want to start playing a Flash movie inside the
            // Flash Player object.
            //****************************************************************************** 
            public bool Play()
            {
                if (null == m_oControl)
                    return false;

                try
                {
                    m_oControl.Play();
                    return true;
                }
                catch
                {
                }

                return false;
            }

            //******************************************************************************
            // Use this method when you want to pause the playback of a Flash movie inside 
            // the Flash Player object.
            //****************************************************************************** 
            public bool Pause()
            {
                if (null == m_oControl)
                    return false;

                try
                {
                    // Pause maps onto the control's Stop method.
                    m_oControl.Stop();
                    return true;
                }
                catch
                {
                }

                return false;
            }

            //******************************************************************************
            // Use this method to call a function in the Flash movie.
            //****************************************************************************** 
            public bool CallFunction(string sValue)
            {
                if (null == m_oControl)
                    return false;

                try
                {
                    // The string is passed to the control unchanged, and any result of the call is
                    // not used.
                    m_oControl.CallFunction(sValue);
                    return true;
                }
                catch
                {
                }

                return false;
            }

            //******************************************************************************
            // Use this method to return the value of the specified property for a 
            // particular timeline.
            //****************************************************************************** 
            public string TGetProperty(string sTarget, int nProperty)
            {
                // With no control, or on any failure, an empty string is returned, which cannot be
                // told apart from a property whose value is empty.
                if (null == m_oControl)
                    return "";

                try
                {
                    return m_oControl.TGetProperty(sTarget, nProperty);
                }
                catch
                {
                }

                return "";
            }

            //**************Construct / Destruct ***************************************/
            public FlashPlayerHost(string strClsid) : base(strClsid) 
	        { 
		        // Set min size to avoid Flash error on opening urls in new window
		        this.Size = new Size(100, 100); 
	        }

            //**************AxWinForms Overriden ***************************************/
            protected override void AttachInterfaces()
            {
                try
                {
                    // GetOcx returns the control's raw COM object, which COMWrapper.Wrap exposes
                    // as IFlashPlayer. If anything throws, the field is reset to null, so IsValid
                    // reports false and every call becomes a no-op.
                    m_oControl = (IFlashPlayer)COMWrapper.Wrap(GetOcx(), typeof(IFlashPlayer));
                }
                catch
                {
                    m_oControl = null;
                }
            }
        }
    }
}
