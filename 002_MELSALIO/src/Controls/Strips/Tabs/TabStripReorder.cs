/*
 * Lets the user drag tabs into a new order with the left mouse button and switch tabs with
 * Ctrl+Tab and Ctrl+Shift+Tab. A press records the index of the tab being dragged, and each move
 * over another item moves the dragged tab there; releasing the button ends the drag. Keyboard
 * switching works only when the owner passes its key events to ProcessKeyDown. A timer polls the
 * global Control key state. The first switch after Ctrl is pressed again goes back to the tab last
 * left, and further presses with Ctrl held step through the tabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MELSALIO.Classes.Hooks;

namespace MELSALIO.Controls.Strips.Tabs
{
  public class TabStripReorder: TabStrip
  {
    /// <summary>
    /// Index of the item being dragged, or -1 when no drag is active; it follows the item as it
    /// moves.
    /// </summary>
    int    m_nIndexReorder   = -1;

    /// <summary>
    /// True while one Ctrl hold is in progress; the timer or a key event without Ctrl clears it, so
    /// the next switch starts a new hold.
    /// </summary>
    bool   m_bControlPressed = true;
    /// <summary>
    /// Index of the tab that was left when the last hold began, or -1 before any switch.
    /// </summary>
    int    m_nTabPrevious    = -1;
    Timer  m_oTimerKeyboard  = new Timer();

    public TabStripReorder()
    {
      m_oTimerKeyboard.Interval = 15;
      m_oTimerKeyboard.Tick += new EventHandler(TimerKeyboard_Tick);
      m_oTimerKeyboard.Enabled = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing) m_oTimerKeyboard.Dispose();
      base.Dispose(disposing);
    }

    #region Mouse Override

    protected override void OnMouseDown(MouseEventArgs mea)
    {
      base.OnMouseDown(mea);

      if (m_nIndexReorder >= 0)
        return;

      // Double clicks and other buttons never start a drag.
      if (mea.Button != MouseButtons.Left || mea.Clicks > 1)
        return;

      m_nIndexReorder = GetItemIndexByPoint(mea.Location);
      if (m_nIndexReorder < 0)
        return;

      this.SelectedTab = Items[m_nIndexReorder] as TabStripButton;
    }

    protected override void OnMouseUp(MouseEventArgs mea)
    {
      base.OnMouseUp(mea);

      m_nIndexReorder = -1;
    }

    protected override void OnMouseMove(MouseEventArgs mea)
    {
      base.OnMouseMove(mea);

      if (m_nIndexReorder < 0)
        return;

      int nIndex = GetItemIndexByPoint(mea.Location);
      if (nIndex < 0)
        return;

      int nDiff = nIndex - m_nIndexReorder;
      if (nDiff == 0)
        return;

      ToolStripItem item;

      //Indem an den Anfang
      if (nDiff < 0)
      {
        item = Items[m_nIndexReorder];

        this.SuspendLayout();
        Items.RemoveAt(m_nIndexReorder);
        // Removing first shifts later items down, so inserting at the target index puts the item
        // exactly there: dragging index 1 over index 3 leaves it at 3.
        Items.Insert(nIndex, item);
        this.ResumeLayout();

        // Tracking the new position means further moves over the same item change nothing until
        // the cursor reaches another one.
        m_nIndexReorder = nIndex;

      }
      //Indem an das Ende
      else
      {
        item = Items[m_nIndexReorder];

        this.SuspendLayout();
        Items.RemoveAt(m_nIndexReorder);
        Items.Insert(nIndex, item);
        this.ResumeLayout();

        m_nIndexReorder = nIndex;
      }
    }

    #endregion

    #region Secret Tab Select by Ctrl + Tab

    private void TimerKeyboard_Tick(object sender, EventArgs e)
    {
      // Polled every 15 ms, so a released Ctrl is noticed even when no key event reaches this
      // control.
      if (!UserActivityHook.IsPressedControl())
        m_bControlPressed = false;
    }

    public bool ProcessKeyDown(KeyEventArgs oEventArgs)
    {
      if (!oEventArgs.Control)
        m_bControlPressed = false;

      //Select forward
      if (oEventArgs.Control && !oEventArgs.Alt && !oEventArgs.Shift && oEventArgs.KeyCode == Keys.Tab)
      {
        oEventArgs.Handled = true;
        SelectTabByOffset(1);
        return true;
      }
      //Select backward
      else if (oEventArgs.Control && !oEventArgs.Alt && oEventArgs.Shift && oEventArgs.KeyCode == Keys.Tab)
      {
        oEventArgs.Handled = true;
        SelectTabByOffset(-1);
        return true;
      }

      return false;
    }

    public bool SelectTabByIndex(int nIndex)
    {
      if (nIndex < 0 || nIndex >= Items.Count)
        return false;

      SelectedTab = Items[nIndex] as TabStripButton;
      return true;
    }

    protected void SelectTabByOffset(int nOffset)
    {
      int nIndexOld = -1;
      int nIndexNew = -1;

      //Prompt changing selected tab
      if (m_bControlPressed)
      {
        SelectTabByOffset(nOffset, ref nIndexOld, ref nIndexNew);
      }
      else
      {
        m_bControlPressed = true;

        // Example: with tabs A, B, C, B selected and A stored, a new Ctrl+Tab selects A and stores
        // B, so the next new hold returns to B. With no valid stored tab, the else branch steps
        // forward by one and records the old index as the tab to return to.
        if (m_nTabPrevious >= 0 && m_nTabPrevious < Items.Count)
        {
          int nIdx = GetItemIndexByItem(this.SelectedTab);

          //One button switching only
          if (nIdx == m_nTabPrevious)
            SelectTabByOffset(nOffset, ref nIndexOld, ref nIndexNew);
          else
            SelectTabByIndex(m_nTabPrevious);

          // Stores the tab being left so that the next new hold can toggle back to it.
          m_nTabPrevious = nIdx;
        }
        else
          SelectTabByOffset(1, ref m_nTabPrevious, ref nIndexNew);
        
      }
    }

    protected void SelectTabByOffset(int nOffset, ref int nIndexOld, ref int nIndexNew)
    {
      int nCountTabs = Items.Count;
      if (nCountTabs < 2)
        return;

      nIndexOld = GetItemIndexByItem( this.SelectedTab );
      if (nIndexOld < 0)
        return;

      // Adding the count keeps the dividend non-negative, so stepping wraps around: with 4 tabs,
      // -1 from index 0 gives 3, and +1 from index 3 gives 0.
      nIndexNew = (nCountTabs + nIndexOld + nOffset) % nCountTabs;
      this.SelectedTab = Items[nIndexNew] as TabStripButton;
    }

    #endregion

    #region Common Functions

    /// <summary>
    /// Returns the first item whose bounds contain the client point, or -1. Both the point and the
    /// bounds are converted to screen coordinates before the test.
    /// </summary>
    protected int GetItemIndexByPoint(Point oPoint)
    {
      // Converting from client to screen coordinates (watch out for controls that are not docked to top)
      oPoint = this.PointToScreen(oPoint);

      for (int i = 0; i < Items.Count; i++)
      {
        //Get item rectangle in client coordinates
        Rectangle oRectItem = Items[i].Bounds;
        //Convert item rectangle to screen coordinates
        oRectItem = this.RectangleToScreen(oRectItem);

        if (oRectItem.Contains(oPoint))
          return i;
      }

      return -1;
    }

    public int GetItemIndexByItem(ToolStripItem oItem)
    {
      return Items.IndexOf(oItem);
    }

    #endregion
  }
}
