using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MELSALIO.MediaPlayer.Controls
{
	/// <summary>
	/// Base of the main window's views: a top-down gradient from m_oBackColor1 to m_oBackColor2.
	/// While every child is hidden it shows the header and the prompt text, and a click on it
	/// raises Click.
	/// </summary>
	public class CustomPanel : UserControl
	{
		protected Color m_oBackColor1 = SystemColors.Control;
		protected Color m_oBackColor2 = SystemColors.ControlDark;
		protected Color m_oHeaderColor = SystemColors.ControlText;
		protected Color m_oTextColor = SystemColors.ControlText;
		protected string m_sHeaderText = "";
		protected string m_sTextText = "";
		
		public CustomPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}
		
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			if (r.Width < 1 || r.Height < 1) return;
			using (LinearGradientBrush oBrush = new LinearGradientBrush(r, m_oBackColor1, m_oBackColor2, LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(oBrush, r);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (Control oControl in Controls)
				if (oControl.Visible) return;
			
			// The header in bold at the top left, the prompt under it.
			using (Font oFont = new Font(Font.FontFamily, 12f, FontStyle.Bold))
			using (SolidBrush oHeader = new SolidBrush(m_oHeaderColor))
			using (SolidBrush oText = new SolidBrush(m_oTextColor))
			{
				e.Graphics.DrawString(m_sHeaderText, oFont, oHeader, 10, 10);
				e.Graphics.DrawString(m_sTextText, Font, oText, 10, 20 + oFont.Height);
			}
		}
	}
}
