using System;
using System.Windows.Forms;

namespace MELSALIO.Controls.Strips {
	/// <summary>
	/// A tool strip that follows the shared style by polling every 200 ms, like MenuStripCustom.
	/// While the shared style is flat it draws with its own flat renderer, so the borders set
	/// through GetBarRenderer apply to this strip alone.
	/// </summary>
	public class ToolStripCustom : ToolStrip {
		public ToolStripCustom() {
			Renderer						= m_oBarRenderer;

			m_oTimerStyleChanged.Interval	= 200;
			m_oTimerStyleChanged.Tick		+= new EventHandler(timerStyleChanged_Tick);
			m_oTimerStyleChanged.Enabled	= true;
		}

		public Renderers.FlatRenderer GetBarRenderer() {
			return m_oBarRenderer;
		}

		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			SetRenderer();
		}

		private Renderers.FlatRenderer	m_oBarRenderer			= new Renderers.FlatRenderer();
		private Timer					m_oTimerStyleChanged	= new Timer();

		private void timerStyleChanged_Tick(object sender, EventArgs e) {
			SetRenderer();
		}

		private void SetRenderer() {
			if (!(Common.GetCurrentRenderer() is Renderers.FlatRenderer))	Common.SetRenderer(this);
			else if (Renderer != m_oBarRenderer)							Renderer	= m_oBarRenderer;
		}
	}
}
