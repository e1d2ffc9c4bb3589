namespace MELSALIO.Controls.MediaPlayer.Players
{
    /// <summary>
    /// What every playback engine offers to Players.MediaPlayer. Positions and durations are in
    /// milliseconds.
    /// </summary>
    public interface MediaPlayerBase
    {
        bool IsValid { get; }
        bool IsPaused { get; }
        double Position { get; set; }
        double Duration { get; }

        bool Open(string strFilePath);
        bool Close();
        bool Play();
        bool Pause();
        bool Stop();
        bool Seek(double dPosition);
    }
}
