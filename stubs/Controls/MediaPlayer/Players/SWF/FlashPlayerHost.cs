// Stand-in for the Flash Player ActiveX control (Players/SWF/FlashPlayerHost.cs, an AxHost), compiled off
// Windows, where no ActiveX control can be created and a shown AxHost hangs the program. A plain Control
// with the members FlashPlayer and FlashPlayerEventMulticaster call: Open takes a Flash movie (a file
// that starts with "FWS", "CWS" or "ZWS") and refuses anything else; Play and Pause need a loaded movie. There is no control behind it, so GetOcx answers null and no events come. Nothing is seen.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MELSALIO.Controls.MediaPlayer.Players.SWF
{
    namespace Classes
    {
        public class FlashPlayerHost : Control
        {
            public event FlashCallHandler FlashCall = null;

            public void RaiseFlashCall(string sRequest)
            {
                if (null == FlashCall)
                    return;

                FlashCall(sRequest);
            }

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

            public static string[] c_strGIUDs = new String[] { "D27CDB6E-AE6D-11CF-96B8-444553540000" };

            public delegate void FSCommandHandler(string sCommand, string sArgs);
            public delegate void FlashCallHandler(string sRequest);
            public delegate void OnProgressHandler(int nPercentDone);
            public delegate void OnReadyStateChangeHandler(int nNewState);

            private string m_strMovie = null;

            public FlashPlayerHost(string strClsid)
            {
                this.Size = new System.Drawing.Size(100, 100);
            }

            public void BeginInit()
            {
            }

            public void EndInit()
            {
            }

            public object GetOcx()
            {
                return null;
            }

            public bool IsValid
            {
                get { return true; }
            }

            /// <summary>
            /// A loaded movie starts playing, as in the control.
            /// </summary>
            public bool Open(string strFullName)
            {
                try
                {
                    using (FileStream oStream = System.IO.File.OpenRead(strFullName))
                    {
                        string strSignature = Encoding.ASCII.GetString(new BinaryReader(oStream).ReadBytes(3));
                        if ("FWS" != strSignature && "CWS" != strSignature && "ZWS" != strSignature)
                            return false;
                    }
                }
                catch
                {
                    return false;
                }
                m_strMovie = strFullName;
                return true;
            }

            public bool Play()
            {
                return (null != m_strMovie);
            }

            public bool Pause()
            {
                return (null != m_strMovie);
            }
        }
    }
}
