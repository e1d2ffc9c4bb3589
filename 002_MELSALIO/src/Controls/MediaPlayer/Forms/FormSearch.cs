/*
 * A small fixed dialog that finds, in a ListView, the next or previous row whose text in any
 * column contains the typed text, ignoring case under the current culture. The caller passes the
 * list with SetPlaylist and may fill in the text with SetText. The two buttons then run SearchNext
 * or SearchPrev on that list. Both searches share m_nSelectedIndex, so the position carries over
 * between clicks and between directions. A hit selects only that row and scrolls it into view.
 */
namespace MELSALIO.Controls.MediaPlayer.Forms
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class FormSearch : Form
  {
    private IContainer components;

    private TextBox textBox1;

    private Button buttonNext;

    private Button buttonPrevious;

    /// <summary>
    /// Stays null until SetPlaylist is called, and while it is null both buttons return without
    /// doing anything.
    /// </summary>
    private ListView m_oListView = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.buttonNext = new System.Windows.Forms.Button();
      this.buttonPrevious = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBox1
      // 
      this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox1.Location = new System.Drawing.Point(5, 6);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(237, 20);
      this.textBox1.TabIndex = 0;
      // 
      // buttonNext
      // 
      this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNext.Location = new System.Drawing.Point(167, 32);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new System.Drawing.Size(75, 23);
      this.buttonNext.TabIndex = 1;
      this.buttonNext.Text = "Next >";
      this.buttonNext.UseVisualStyleBackColor = true;
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonPrevious
      // 
      this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonPrevious.Location = new System.Drawing.Point(86, 32);
      this.buttonPrevious.Name = "buttonPrevious";
      this.buttonPrevious.Size = new System.Drawing.Size(75, 23);
      this.buttonPrevious.TabIndex = 2;
      this.buttonPrevious.Text = "< Previous";
      this.buttonPrevious.UseVisualStyleBackColor = true;
      this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
      // 
      // FormSearch
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(247, 60);
      this.Controls.Add(this.buttonPrevious);
      this.Controls.Add(this.buttonNext);
      this.Controls.Add(this.textBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormSearch";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Search";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    /// <summary>
    /// A value of -1 means no position yet. Each search resets any value outside the item range to
    /// 0, which also covers a list that has shrunk since the last search.
    /// </summary>
    private int m_nSelectedIndex = -1;

    public FormSearch()
    {
      InitializeComponent();
    }

    private void buttonPrevious_Click(object sender, EventArgs e)
    {
      SearchPrev(m_oListView, textBox1.Text);
    }

    private void buttonNext_Click(object sender, EventArgs e)
    {
      SearchNext(m_oListView, textBox1.Text);
    }

    public void SetPlaylist(ListView oListView)
    {
      m_oListView = oListView;
    }

    public void SetText(string sText)
    {
      textBox1.Text = sText;
    }

    public void SearchNext(ListView oListView, string sText)
    {
      if(oListView == null || oListView.Items.Count < 1)
      {
        return;
      }

      // Text that is empty or only whitespace returns without moving the position.
      if(sText == null || sText.Trim().Length < 1)
      {
        return;
      }

      string sFindText = sText.Trim();

      // From the starting -1 this becomes 0, so the first Next search begins at item 1 and reaches
      // item 0 last.
      if(m_nSelectedIndex < 0 || m_nSelectedIndex >= oListView.Items.Count)
        m_nSelectedIndex = 0;

      // The starting item is checked last. Example: with 5 items starting at 3, it checks 4, 0,
      // 1, 2, 3.
      int nIdx = m_nSelectedIndex;
      m_nSelectedIndex++;

      while(true)
      {
        if(m_nSelectedIndex >= oListView.Items.Count)
        {
          m_nSelectedIndex = 0;
        }

        ListViewItem item = oListView.Items[m_nSelectedIndex];
        // Every column counts, and the first column that matches ends the search.
        for(int i = 0; i < item.SubItems.Count; ++i)
        {
          if(item.SubItems[i].Text.IndexOf(sFindText, StringComparison.CurrentCultureIgnoreCase) >= 0)
          {
            oListView.SelectedIndices.Clear();
            oListView.SelectedIndices.Add(m_nSelectedIndex);
            oListView.EnsureVisible(m_nSelectedIndex);
            
            return;
          }
        }

        // After a full loop with no hit, the position is back at its starting index and nothing is
        // selected.
        if(nIdx == m_nSelectedIndex)
        {
          return;
        }

        m_nSelectedIndex++;
      }
    }

    public void SearchPrev(ListView oListView, string sText)
    {
      if(oListView == null || oListView.Items.Count < 1)
      {
        return;
      }

      if(sText == null || sText.Trim().Length < 1)
      {
        return;
      }

      string sFindText = sText.Trim();

      if(m_nSelectedIndex < 0 || m_nSelectedIndex >= oListView.Items.Count)
        m_nSelectedIndex = 0;

      int nIdx = m_nSelectedIndex;
      m_nSelectedIndex--;

      while(true)
      {
        // Wrap to the last item. With 5 items starting at 1, it checks 0, 4, 3, 2, 1.
        if(m_nSelectedIndex < 0)
        {
          m_nSelectedIndex = oListView.Items.Count - 1;
        }

        ListViewItem item = oListView.Items[m_nSelectedIndex];
        for(int i = 0; i < item.SubItems.Count; ++i)
        {
          if(item.SubItems[i].Text.IndexOf(sFindText, StringComparison.CurrentCultureIgnoreCase) >= 0)
          {
            oListView.SelectedIndices.Clear();
            oListView.SelectedIndices.Add(m_nSelectedIndex);
            oListView.EnsureVisible(m_nSelectedIndex);
            
            return;
          }
        }

        if(nIdx == m_nSelectedIndex)
        {
          return;
        }

        m_nSelectedIndex--;
      }
    }
  }
}
