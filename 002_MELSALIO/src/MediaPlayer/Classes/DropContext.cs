namespace MELSALIO.MediaPlayer.Classes {
	/// <summary>
	/// A drop that carries its own choice: play the dropped files, and replace the playlist.
	/// </summary>
	public class DropContext {
		public bool		Play	= false;
		public bool		Replace	= false;
	}
}
