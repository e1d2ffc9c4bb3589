/*
 * A context menu that starts with the flat renderer, then takes the shared renderer from Common
 * when its handle is created and on every 200 ms timer tick, so it follows style changes made
 * through Common.SetCurrentStyleAndColor.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace MELSALIO.Controls.Strips {
	public class ContextMenuStripCustom : ContextMenuStrip {
		public ContextMenuStripCustom() {
			Renderer						= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();

			m_oTimerStyleChanged.Interval	= 200;
			m_oTimerStyleChanged.Tick		+= new EventHandler(timerStyleChanged_Tick);
			m_oTimerStyleChanged.Enabled	= true;
		}

		/// <summary>
		/// Same setup as the parameterless constructor; this form lets the container dispose the
		/// menu.
		/// </summary>
		public ContextMenuStripCustom(IContainer oContainer) : base(oContainer) {
			Renderer						= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();

			m_oTimerStyleChanged.Interval	= 200;
			m_oTimerStyleChanged.Tick		+= new EventHandler(timerStyleChanged_Tick);
			m_oTimerStyleChanged.Enabled	= true;
		}

		protected override void Dispose(bool disposing) {
			// The timer keeps ticking until it is disposed here.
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
