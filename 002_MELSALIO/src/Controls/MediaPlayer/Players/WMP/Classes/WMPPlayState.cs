namespace WMPLib
{
    /// <summary>
    /// Stands in for the play states of the Windows Media Player type library (WMPLib).
    /// The player's play states as the int values that WMP.MediaPlayer.PlayState returns (the same
    /// values as MediaPlayerHost.PlayStates).
    /// </summary>
    public static class WMPPlayState
    {
        public const int wmppsStopped = 1;
        public const int wmppsMediaEnded = 8;
        public const int wmppsReady = 10;
    }
}
