/*
 * A fixed-size, centred message dialog with one OK button, sized to fit its label. FrmSelectDialog
 * adds further buttons to its protected button panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyreTro.Dialog
{
    /// <summary>
    /// 提示对话框（确定）
    /// </summary>
    public class FrmDialog : Form
    {
        /// <summary>
        /// 确定按钮
        /// </summary>
        protected Button btnOK;

        /// <summary>
        /// 按钮面板
        /// </summary>
        protected FlowLayoutPanel pnlButtons;

        public FrmDialog(string title, string msg)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            // A MaximumSize height of 0 leaves the height free, so long text wraps at 480 pixels
            // and the label grows downward.
            var lblMsg = new Label { Name = "lblMsg", Text = msg, AutoSize = true, MaximumSize = new Size(480, 0), Location = new Point(12, 12) };
            btnOK = new Button { Name = "btnOK", Text = "确定", DialogResult = DialogResult.OK };
            pnlButtons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(6, 4, 6, 4) };
            // Leaves a 12-pixel margin round the label and a 36-pixel button row, at least 280
            // wide: a 100×15 label gives a 280×75 client area.
            ClientSize = new Size(Math.Max(280, lblMsg.PreferredSize.Width + 24), lblMsg.PreferredSize.Height + 24 + pnlButtons.Height);
            pnlButtons.Controls.Add(btnOK);
            Controls.Add(pnlButtons);
            Controls.Add(lblMsg);
            AcceptButton = btnOK;
        }
    }
}
