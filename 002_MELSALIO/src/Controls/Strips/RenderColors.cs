namespace MELSALIO.Controls.Strips {
	/// <summary>
	/// Color tables for Common; saved options hold them as plain numbers, so the order must stay.
	/// </summary>
	public enum RenderColors {
		Default,
		Professional,
		Office2007,
		Royale,
		Vista,
		LunaBlue,
		LunaOlive,
		LunaSilver,
		LunaTan
	}
}
