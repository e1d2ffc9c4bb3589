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
            public void RaiseFlashCall(string sRequest)
            {
            }

            public void RaiseFSCommand(string sCommand, string sArgs)
            {
            }

            public void RaiseOnProgress(int nPercentDone)
            {
            }

            public void RaiseOnReadyStateChange(int nNewState)
            {
            }

            public static string[] c_strGIUDs = new String[] { "D27CDB6E-AE6D-11CF-96B8-444553540000" };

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
