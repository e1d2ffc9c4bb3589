using System.Runtime.InteropServices;

namespace MELSALIO.Controls.MediaPlayer.Players.SWF.Classes
{
    //******************************************************************************
    // The part of the Flash Player control that FlashPlayerHost calls, late-bound
    // through COMWrapper by these member names.
    //******************************************************************************
    public interface IFlashPlayer
    {
        int BackgroundColor { get; set; }
        void LoadMovie(int layer, string url);
        void Play();
        void Stop();
        string CallFunction(string request);
        string TGetProperty(string target, int property);
    }

    //******************************************************************************
    // The control's event interface (_IShockwaveFlashEvents), which the
    // FlashPlayerEventMulticaster sink implements.
    //******************************************************************************
    [ComImport, Guid("D27CDB6D-AE6D-11CF-96B8-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFlashPlayerEvent
    {
        [DispId(-609)]
        void OnReadyStateChange(int newState);
        [DispId(0x7a6)]
        void OnProgress(int percentDone);
        [DispId(0x96)]
        void FSCommand(string command, string args);
        [DispId(0xc5)]
        void FlashCall(string request);
    }
}
