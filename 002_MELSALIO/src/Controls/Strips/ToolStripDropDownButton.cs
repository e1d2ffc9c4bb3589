/*
 * A drop-down button whose drop-down hosts one arbitrary control. Assigning Control builds a new
 * drop-down around it, and each opening refreshes the control's background from the shared color
 * table, gives it focus and copies the parent strip's renderer. Hovering opens the drop-down only
 * while the main player form is active.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MELSALIO.Controls.Strips {
	public class ToolStripDropDownButton : System.Windows.Forms.ToolStripDropDownButton {
		public Control Control {
			get {
				return m_oControl;
			}
			set {
				m_oControl				= value;
				// Null only clears the field and keeps any existing drop-down; each non-null
				// assignment creates a new drop-down with its own Closing handler.
				if (null == m_oControl) return;

				this.DropDown			= new ToolStripDropDown();

				if (null != this.Parent)
					this.DropDown.Renderer		= this.Parent.Renderer;

				ToolStripControlHost	oHost	= new ToolStripControlHost(m_oControl);
				oHost.Padding					= new Padding(1);
				oHost.Margin					= new Padding(0);

				this.DropDown.Items.Clear();
				this.DropDown.Items.Add(oHost);

				this.DropDown.Closing	+= new ToolStripDropDownClosingEventHandler(DropDown_Closing);
				
				// Menu color is the fallback; UpdateBackColor overrides it only when the owner is
				// a ToolStripCustom.
				m_oControl.BackColor	= SystemColors.Menu;
				UpdateBackColor();
			}
		}
		private Control		m_oControl	= null;

		public ToolStripDropDownButton() : base() {
		}

		protected override void OnDropDownOpened(EventArgs e) {
			base.OnDropDownOpened(e);

			if (null != m_oControl) {
				m_oControl.BackColor	= SystemColors.Menu;
				UpdateBackColor();
				m_oControl.Focus();
			}

			if (null != this.Parent)
				this.DropDown.Renderer		= this.Parent.Renderer;
		}

		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			if ((m_oControl != null) && (Form.ActiveForm != null) && (Form.ActiveForm.GetType().Equals(typeof(MELSALIO.MediaPlayer.Forms.FormMain)))) this.ShowDropDown();
		}
		
		/// <summary>
		/// The drop-down stays open only when focus leaves the application while the cursor,
		/// with no button pressed, is still over this button.
		/// </summary>
		private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e) {
			e.Cancel = false;
			if ((e.CloseReason	!= ToolStripDropDownCloseReason.AppFocusChange)	||
				(Control.MouseButtons != MouseButtons.None))	return;

			Point	ptCursor		= Cursor.Position;
			// Bounds are relative to the parent strip, so they are converted to screen coordinates
			// before comparing them with the cursor.
			if (this.Parent.RectangleToScreen(this.Bounds).Contains(ptCursor))	e.Cancel = true;
		}

		private void UpdateBackColor() {
			try {
				if ((Owner != null) && (Owner is ToolStripCustom)) {
					ProfessionalColorTable	oColors	= Common.GetCurrentColorTable();
					if (null != oColors) m_oControl.BackColor	= oColors.ToolStripDropDownBackground;
				}
			} catch {
			}
		}
	}
}
