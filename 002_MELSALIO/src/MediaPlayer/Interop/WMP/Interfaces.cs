namespace MELSALIO.MediaPlayer.Interop.WMP
{
    /// <summary>
    /// The part of the Windows Media Player control that MediaPlayerHost uses, called late-bound
    /// through COMWrapper by these member names.
    /// </summary>
    public interface IMediaPlayer
    {
        string URL { get; set; }
        string uiMode { get; set; }
        bool enabled { get; set; }
        bool enableContextMenu { get; set; }
        bool fullScreen { get; set; }
        bool stretchToFit { get; set; }
        bool windowlessVideo { get; set; }
        int playState { get; }
        object controls { get; }
        object currentMedia { get; }
    }

    /// <summary>
    /// The player's "controls" object. Times are in seconds.
    /// </summary>
    public interface IMediaControls
    {
        void play();
        void pause();
        void stop();
        bool get_isAvailable(string bstrItem);
        double currentPosition { get; set; }
    }

    /// <summary>
    /// The player's "currentMedia" object. The duration is in seconds.
    /// </summary>
    public interface IMediaData
    {
        double duration { get; }
    }
}
