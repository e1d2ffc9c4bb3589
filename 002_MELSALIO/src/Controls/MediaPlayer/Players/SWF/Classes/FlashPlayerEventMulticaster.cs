/*
 * Receives the hosted player's COM event callbacks through IFlashPlayerEvent and passes each one
 * on unchanged to the matching Raise method of the FlashPlayerHost given at construction. That
 * parent is the only state; when it is null, every callback returns without doing anything.
 */
using System.Runtime.InteropServices;

namespace MELSALIO.Controls.MediaPlayer.Players.SWF.Classes
{
    //******************************************************************************
    // 
    //******************************************************************************
    [ClassInterface(ClassInterfaceType.None)]
    public class FlashPlayerEventMulticaster : IFlashPlayerEvent
    {
        //**************Coclass Methodshost ************************/
        private FlashPlayerHost m_oParent;

        //******************************************************************************
        // Constructor
        //******************************************************************************
        public FlashPlayerEventMulticaster(FlashPlayerHost oParent)
        {
            m_oParent = oParent;
        }

        //******************************************************************************
        //
        //******************************************************************************
        public virtual void FlashCall(string sRequest)
        {
            // A null parent drops the event instead of throwing a NullReferenceException back into
            // the COM caller.
            if (null == m_oParent)
                return;

            // RaiseFlashCall does nothing itself when FlashCall has no subscribers.
            m_oParent.RaiseFlashCall(sRequest);
        }

        //******************************************************************************
        //
        //******************************************************************************
        public virtual void FSCommand(string sCommand, string sArgs)
        {
            if (null == m_oParent)
                return;

            m_oParent.RaiseFSCommand(sCommand, sArgs);
        }

        //******************************************************************************
        //
        //******************************************************************************
        public virtual void OnProgress(int nPercentDone)
        {
            if (null == m_oParent)
                return;

            // The percentage is passed through as given; it is not range-checked here.
            m_oParent.RaiseOnProgress(nPercentDone);
        }

        //******************************************************************************
        //
        //******************************************************************************
        public virtual void OnReadyStateChange(int nNewState)
        {
            if (null == m_oParent)
                return;

            // The new ready-state number is forwarded as a raw integer; its meaning is left to the
            // host's subscribers.
            m_oParent.RaiseOnReadyStateChange(nNewState);
        }
    }
}
