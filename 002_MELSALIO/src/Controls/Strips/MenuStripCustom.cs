/*
 * A menu strip that, like ContextMenuStripCustom, starts with the flat renderer and reapplies
 * Common's shared renderer when its handle is created and every 200 ms, so style changes reach it
 * without being set explicitly.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace MELSALIO.Controls.Strips {
	public class MenuStripCustom : MenuStrip {
		public MenuStripCustom() {

			Renderer						= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();

			m_oTimerStyleChanged.Interval	= 200;
			m_oTimerStyleChanged.Tick		+= new EventHandler(timerStyleChanged_Tick);
			m_oTimerStyleChanged.Enabled	= true;
		}

		protected override void Dispose(bool disposing) {
			// Disposing the timer stops the polling.
			if (disposing) m_oTimerStyleChanged.Dispose();
			base.Dispose(disposing);
		}

		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			Common.SetRenderer(this);
		}

		private Timer	m_oTimerStyleChanged	= new Timer();

		private void timerStyleChanged_Tick(object sender, EventArgs e) {
			Common.SetRenderer(this);
		}
	}
}
