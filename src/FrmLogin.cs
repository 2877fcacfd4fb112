/*
 * A login dialog whose mode, fixed at construction, chooses local or remote sign-in. Pressing OK
 * stores the trimmed user code and the password in AppInstance, opens the local database, then
 * calls Login.LoginForLocal or LoginForRemote. Only on success does it record the mode and close
 * with DialogResult.OK; otherwise a message box shows the error and the form stays open.
 */
using System;
using System.Windows.Forms;

namespace CyreTro
{
    /// <summary>
    /// 登录窗口：远程或本地认证
    /// </summary>
    public class FrmLogin : Form
    {
        private readonly emLoginMode mode;
        private readonly TextBox txtUserNo;
        private readonly TextBox txtPassword;

        public FrmLogin(emLoginMode mode)
        {
            this.mode = mode;
            Text = "登录";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // With two columns, controls added in turn fill the rows left to right: each label
            // with its box, then OK and Cancel.
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(12) };
            // Prefills the user code with AppInstance.Login_UserNo, which btnOK_Click sets.
            txtUserNo = new TextBox { Name = "txtUserNo", Width = 180, Text = AppInstance.Login_UserNo };
            txtPassword = new TextBox { Name = "txtPassword", Width = 180, UseSystemPasswordChar = true };
            // OK has no DialogResult of its own, so the form closes only when btnOK_Click sets one
            // after a successful sign-in.
            var btnOK = new Button { Name = "btnOK", Text = "确定" };
            var btnCancel = new Button { Name = "btnCancel", Text = "取消", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            layout.Controls.Add(new Label { Text = "用户编码", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(txtUserNo);
            layout.Controls.Add(new Label { Text = "密码", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(txtPassword);
            layout.Controls.Add(btnOK);
            layout.Controls.Add(btnCancel);
            Controls.Add(layout);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AppInstance.Login_UserNo = txtUserNo.Text.Trim();
            AppInstance.Login_Password = txtPassword.Text;
            string errCode = string.Empty;
            string errMsg = string.Empty;
            if (!AppInstance.OpenDatabase())
            {
                Utilities.MsgBox("本地数据库打开失败！");
                return;
            }
            bool ok = mode == emLoginMode.Local ? Login.LoginForLocal(ref errCode, ref errMsg) : Login.LoginForRemote(ref errCode, ref errMsg);
            if (!ok)
            {
                Utilities.MsgBox(errMsg);
                return;
            }
            AppInstance.Login_Mode = mode;
            DialogResult = DialogResult.OK;
        }
    }
}
