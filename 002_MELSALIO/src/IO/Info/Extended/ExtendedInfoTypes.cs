namespace MELSALIO.IO.Info.Extended
{
    /// <summary>
    /// Codes used to describe the different types of extended file properties.
    /// </summary>
    public enum ExtendedInfoTypes
    {
        /// <summary>
        /// Zero is what an unassigned field of this type holds, so it reads as Unknown. Codes in
        /// the 100s describe the file itself and codes in the 200s describe media content; keep new
        /// codes in the matching range. The bracketed number in each summary repeats the value, so
        /// change both together.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// [101] The full path of the file.
        /// (C:\MyFolder\MyFile.xml)
        /// </summary>
        FilePath = 101,

        /// <summary>
        /// [102] The name of the file, including extension.
        /// (MyFile.xml)
        /// </summary>
        FileName = 102,

        /// <summary>
        /// [103] The size of the file in bytes.
        /// (1024)
        /// </summary>
        FileSize = 103,

        /// <summary>
        /// [104] The date and time that the file was last modified.
        /// </summary>
        FileDateModified = 104,

        /// <summary>
        /// [105] The date and time that the file was created.
        /// </summary>
        FileDateCreated = 105,

        /// <summary>
        /// [106] The date and time that the file was last accessed.
        /// </summary>
        FileDateAccessed = 106,

        /// <summary>
        /// [201] The duration of time (in seconds) of the media: audio or video.
        /// (425)
        /// </summary>
        MediaDuration = 201,

        /// <summary>
        /// [202] The artist of a track or video. Mp3, Wmv, and Asf formats.
        /// </summary>
        MediaArtist = 202,

        /// <summary>
        /// [203] The album of a track or video. Mp3, Wmv, and Asf formats.
        /// </summary>
        MediaAlbum = 203,

        /// <summary>
        /// [204] The year of a track or video. Mp3, Wmv, and Asf formats.
        /// </summary>
        MediaYear = 204,

        /// <summary>
        /// [205] The track number in the album of a song.
        /// </summary>
        MediaTrack = 205,

        /// <summary>
        /// [206] The title of a track or video. Mp3, Wmv, and Asf formats.
        /// </summary>
        MediaTitle = 206,

        /// <summary>
        /// [207] The Genre of a track or video. Mp3, Wmv, and Asf formats.
        /// </summary>
        MediaGenre = 207
    }
}
