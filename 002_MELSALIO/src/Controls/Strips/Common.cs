/*
 * Keeps one process-wide tool strip renderer and color table, built from a chosen render style and
 * color scheme. SetCurrentStyleAndColor records the choice and drops the cached objects, and the
 * next GetCurrentRenderer or GetCurrentColorTable call rebuilds them through CreateRenderer.
 * SetRenderer applies the cached renderer to a strip, so strips that call it repeatedly pick up
 * each rebuilt renderer. ResizeStripItem is a separate helper that stretches one item to fill the
 * space left in its strip.
 */
using System;
using System.Runtime;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MELSALIO.Controls.Strips {
	public class Common {

		public static RenderColors DefaultRenderColors {
			get {
				return m_eDefaultRenderColors;
			}
		}

		public static RenderStyles DefaultRenderStyle {
			get {
				return m_eDefaultRenderStyle;
			}
		}

		/// <summary>
		/// Gives the item the width between the previous item's right edge and the items after it,
		/// less the extra space, but at least nMinimalWidth; e.g. client width 500, previous item
		/// ending at 120, later items 60 and 40 wide, 10 extra: 500 - 120 - 100 - 10 = 270. Items
		/// not in the strip are ignored.
		/// </summary>
		public static void ResizeStripItem(ToolStrip oStrip, ToolStripItem oItem, int nAdditionalSpaceAtRight, int nMinimalWidth) {
			try {
				int	nIndex	= oStrip.Items.IndexOf(oItem);
				if (nIndex < 0)	return;
				int	nLeft	= oStrip.ClientRectangle.Left;
				if (nIndex > 0) nLeft	= oStrip.Items[nIndex - 1].Bounds.Right;
				int nRight	= 0;
				for (int i = nIndex + 1; i < oStrip.Items.Count; i++) nRight	+= oStrip.Items[i].Width;
				int nWidth	= (oStrip.ClientSize.Width - nLeft - nRight - nAdditionalSpaceAtRight);
				if (nWidth < nMinimalWidth) nWidth = nMinimalWidth;
				if (oItem.Bounds.Width == nWidth) return;
				oItem.Width = nWidth;
			} catch {
			}
		}

		public static void SetCurrentStyleAndColor(int nStyle, int nColors) {
			// The integers are cast without checking; values matching no case in CreateRenderer
			// end up with the professional table and the flat renderer.
			SetCurrentStyleAndColor((RenderStyles) nStyle,	(RenderColors) nColors);
		}

		public static void SetCurrentStyleAndColor(RenderStyles eStyle, RenderColors eColors) {
			m_eDefaultRenderStyle	= eStyle;
			m_eDefaultRenderColors	= eColors;

			// Clearing both caches is what makes the next Get call rebuild them with the new
			// choice.
			m_oRendererCurrent		= null;
			m_oRendererColorTable	= null;
		}

		public static ProfessionalColorTable GetCurrentColorTable() {
			// Built for the chosen style and colors, as GetCurrentRenderer builds it.
			if (null == m_oRendererColorTable) CreateRenderer(RenderStyles.Default, RenderColors.Default);
			return m_oRendererColorTable;
		}
		
		public static ToolStripRenderer GetCurrentRenderer() {
			if (null == m_oRendererCurrent) CreateRenderer(RenderStyles.Default, RenderColors.Default);
			if (null == m_oRendererCurrent) m_oRendererCurrent	= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();
			return m_oRendererCurrent;
		}

		public static bool SetRenderer(ToolStrip oStrip) {
			try {
				ToolStripRenderer	oRenderer	= GetCurrentRenderer();

				// Returns false without touching the strip when it already uses this exact
				// renderer instance, so periodic calls repaint a strip only after the renderer was
				// rebuilt.
				if ((null == oStrip) || (null == oRenderer) || (oStrip.Renderer == oRenderer)) {
					return false;
				}

				oStrip.Renderer	= oRenderer;
				oStrip.Invalidate();

				return true;

			} catch {	
			}
			return false;
		}

		private static RenderColors			m_eDefaultRenderColors	= RenderColors.Professional;
		private static RenderStyles			m_eDefaultRenderStyle	= RenderStyles.Flat;
		/// <summary>
		/// These initial caches match what CreateRenderer builds for the initial flat style and
		/// professional colors.
		/// </summary>
		private static ProfessionalColorTable	m_oRendererColorTable	= new ProfessionalColorTable();
		private static ToolStripRenderer		m_oRendererCurrent		= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();

		private static bool CreateRenderer(RenderStyles eStyle, RenderColors eColor) {
			try {
				// Default resolves to the current defaults, which is how the Get methods, passing
				// Default, follow SetCurrentStyleAndColor.
				if (eStyle == RenderStyles.Default)		eStyle	= DefaultRenderStyle;
				if (eColor == RenderColors.Default)		eColor	= DefaultRenderColors;

				m_oRendererColorTable	= null;

				if (eColor == RenderColors.Professional)		m_oRendererColorTable	= new ProfessionalColorTable();
				else if (eColor == RenderColors.Office2007)		m_oRendererColorTable	= new ColorTables.Office2007ColorTable();
				else if (eColor == RenderColors.Royale)			m_oRendererColorTable	= new ColorTables.RoyaleColorTable();
				else if (eColor == RenderColors.Vista)			m_oRendererColorTable	= new ColorTables.VistaColorTable();
				else if (eColor == RenderColors.LunaBlue)		m_oRendererColorTable	= new ColorTables.LunaBlueColorTable();
				else if (eColor == RenderColors.LunaOlive)		m_oRendererColorTable	= new ColorTables.LunaOliveColorTable();
				else if (eColor == RenderColors.LunaSilver)		m_oRendererColorTable	= new ColorTables.LunaSilverColorTable();
				else if (eColor == RenderColors.LunaTan)		m_oRendererColorTable	= new ColorTables.LunaTanColorTable();
				if (null == m_oRendererColorTable) m_oRendererColorTable = new ProfessionalColorTable();

				m_oRendererCurrent						= null;

				// Only the professional, Office 2007, gradient and Vista renderers use the color
				// table; the system and flat renderers ignore it.
				if (eStyle == RenderStyles.Professional)	m_oRendererCurrent	= new ToolStripProfessionalRenderer(m_oRendererColorTable);
				else if (eStyle == RenderStyles.System)		m_oRendererCurrent	= new ToolStripSystemRenderer();
				else if (eStyle == RenderStyles.Flat)		m_oRendererCurrent	= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();
				else if (eStyle == RenderStyles.Office2007)	m_oRendererCurrent	= new MELSALIO.Controls.Strips.Renderers.Office2007Renderer(m_oRendererColorTable);
				else if (eStyle == RenderStyles.Gradient)	m_oRendererCurrent	= new MELSALIO.Controls.Strips.Renderers.GradientRenderer(m_oRendererColorTable);
				else if (eStyle == RenderStyles.Vista)		m_oRendererCurrent	= new MELSALIO.Controls.Strips.Renderers.VistaRenderer(m_oRendererColorTable);
				if (null == m_oRendererCurrent)	m_oRendererCurrent	= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();

				return true;

			} catch {
			}
			// On any exception both caches fall back to the professional table and the flat
			// renderer, and false is returned.
			m_oRendererColorTable	= new ProfessionalColorTable();
			m_oRendererCurrent		= new MELSALIO.Controls.Strips.Renderers.FlatRenderer();
			return false;
		}
	}
}
