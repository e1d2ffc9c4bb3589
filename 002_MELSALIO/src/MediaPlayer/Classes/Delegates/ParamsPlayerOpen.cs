namespace MELSALIO.MediaPlayer.Classes.Delegates {
	/// <summary>
	/// What the playlist asks the player to open: the file and the start position as a fraction
	/// (0..1) of its length.
	/// </summary>
	public class ParamsPlayerOpen {
		public string Path;
		public double Position;

		public ParamsPlayerOpen(string sPath, double dPosition) {
			Path		= sPath;
			Position	= dPosition;
		}
	}
}
