/*
 * Adds Cancel to FrmDialog's right-to-left panel at child index 0, so it sits rightmost beside OK,
 * and makes Esc close the dialog with Cancel.
 */
using System.Windows.Forms;

namespace CyreTro.Dialog
{
    /// <summary>
    /// 选择对话框（确定/取消），结果为所按按钮的DialogResult
    /// </summary>
    public class FrmSelectDialog : FrmDialog
    {
        public FrmSelectDialog(string title, string msg) : base(title, msg)
        {
            var btnCancel = new Button { Name = "btnCancel", Text = "取消", DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.SetChildIndex(btnCancel, 0);
            CancelButton = btnCancel;
        }
    }
}
