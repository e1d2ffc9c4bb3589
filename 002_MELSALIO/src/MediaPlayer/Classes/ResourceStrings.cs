namespace MELSALIO.MediaPlayer.Classes
{
    /// <summary>
    /// Stands in for the numbered string table of the windows joined from another version
    /// (FormMain, FormFullScreen). The table is not in the repository, so every id gives an
    /// empty string.
    /// </summary>
    public static class ResourceStrings
    {
        public static string Get(int nId)
        {
            return string.Empty;
        }
    }
}
