/*
 * Classifies media items, with Unknown as the zero default.
 */
namespace MELSALIO.MediaPlayer.Classes
{
    public enum MediaTypes
    {
        Unknown = 0,
        Playlist = 1,
        Audio = 2,
        Video = 3,
        Dvd = 4,
        Swf = 5,
        Flv = 6
    }
}
