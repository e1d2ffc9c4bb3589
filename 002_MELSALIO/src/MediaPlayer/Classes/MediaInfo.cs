namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// The tags of a media file; every field is "" until something is read.
	/// </summary>
	public class MediaInfo {
		public string Title		= "";
		public string Artist	= "";
		public string Album		= "";
		public string Year		= "";
		public string Track		= "";
		public string Genre		= "";
	}
}
