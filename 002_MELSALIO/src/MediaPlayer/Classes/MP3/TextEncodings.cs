/*
 * Names the text encodings by the integer codes 0 through 3.
 */
namespace MELSALIO.MediaPlayer.Classes.MP3
{
    public enum TextEncodings
    {
        Ascii = 0,
        UTF_16 = 1,
        UTF_16BE = 2,
        UTF8 = 3
    }
}
