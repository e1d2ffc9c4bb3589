namespace MELSALIO.Controls.Strips {
	/// <summary>
	/// Renderer styles for Common; saved options hold them as plain numbers, so the order must stay.
	/// </summary>
	public enum RenderStyles {
		Default,
		Professional,
		System,
		Flat,
		Office2007,
		Gradient,
		Vista
	}
}
