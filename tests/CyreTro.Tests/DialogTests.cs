using System;
using System.Windows.Forms;
using CyreTro.Dialog;
using Xunit;

namespace CyreTro.Tests
{
    [Collection("server")]
    public class DialogTests
    {
        private bool? completed;

        public DialogTests()
        {
            TestEnv.Reset();
        }

        private void OnCompleted(bool isLogin)
        {
            completed = isLogin;
        }

        [Fact]
        public void SignInThroughTheDialogLogsUsage()
        {
            // The handler must be armed before CheckValid, which blocks on the modal login form.
            // Find with true searches nested containers as well.
            TestEnv.WhenShown<FrmLogin>(f =>
            {
                f.Controls.Find("txtUserNo", true)[0].Text = ServerFixture.UserNo;
                f.Controls.Find("txtPassword", true)[0].Text = ServerFixture.Password;
                TestEnv.Click(f, "btnOK");
            });
            UIUtilities.OnLoginCompleted += OnCompleted;
            try
            {
                // While nobody is signed in, reading CheckValid is expected to show the login form
                // and return true once the sign-in succeeds.
                Assert.True(UIUtilities.CheckValid);
            }
            finally
            {
                UIUtilities.OnLoginCompleted -= OnCompleted;
            }
            Assert.True(completed);
            Assert.True(AppInstance.IsLogin);
            Assert.Equal(emLoginMode.Remote, AppInstance.Login_Mode);
            Assert.Equal("User One", AppInstance.Login_UserName);
            // The usage log lands on the server from its own thread.
            Assert.True(TestEnv.WaitFor(() => ServerFixture.Query("SELECT * FROM cad_log WHERE user_no = 'u1' AND user_name = 'User One' AND log_time LIKE @p0", DateTime.Now.ToString("yyyy-MM-dd") + "%").Rows.Count == 1));
        }

        [Fact]
        public void WrongPasswordThenCancelShowsLoginFailed()
        {
            string error = null, shown = null;
            // The handlers nest so that each one is armed only just before the step that opens its
            // form. The error box appears only after OK, and the final message only after Cancel
            // on the login form.
            TestEnv.WhenShown<FrmLogin>(f =>
            {
                f.Controls.Find("txtUserNo", true)[0].Text = ServerFixture.UserNo;
                f.Controls.Find("txtPassword", true)[0].Text = "wrong";
                TestEnv.WhenShown<FrmDialog>(d =>
                {
                    error = TestEnv.Text(d, "lblMsg");
                    d.Close();
                    // Cancel is clicked only after the error box is closed, and the next FrmDialog
                    // is the message SystemLogin shows when it gives up.
                    TestEnv.Click(f, "btnCancel");
                    TestEnv.WhenShown<FrmDialog>(m => { shown = TestEnv.Text(m, "lblMsg"); m.Close(); });
                });
                TestEnv.Click(f, "btnOK");
            });
            UIUtilities.OnLoginCompleted += OnCompleted;
            try
            {
                // A cancelled dialog makes SystemLogin return false without raising
                // OnLoginCompleted, so completed stays null.
                Assert.False(UIUtilities.SystemLogin());
            }
            finally
            {
                UIUtilities.OnLoginCompleted -= OnCompleted;
            }
            Assert.Equal("用户名或密码错误！", error);
            Assert.Equal("登录失败！", shown);
            Assert.Null(completed);
            Assert.False(AppInstance.IsLogin);
        }

        [Fact]
        public void LogoutClearsStateAndTellsListeners()
        {
            TestEnv.SignIn();
            // A token is set so that the test can show that logout clears it as well.
            AppInstance.TokenCode = "T";
            UIUtilities.OnLoginCompleted += OnCompleted;
            try
            {
                UIUtilities.SystemLogout();
            }
            finally
            {
                UIUtilities.OnLoginCompleted -= OnCompleted;
            }
            // Logout raises the event with false rather than skipping it.
            Assert.False(completed);
            Assert.False(AppInstance.IsLogin);
            Assert.Null(AppInstance.Login_UserNo);
            Assert.Null(AppInstance.Function_Code);
            Assert.Null(AppInstance.TokenCode);
        }

        [Fact]
        public void SavedSignInIsHandedOverOnceWithoutTheDialog()
        {
            // WriteLoginInfo saves the signed-in state to temp.tmp beside the library. After
            // logout and a reset of mode and language, SystemLogin is expected to restore every
            // field from that file without showing FrmLogin. The file is used up by that read, so
            // later reads fail.
            TestEnv.SignIn();
            AppInstance.Login_Mode = emLoginMode.Remote;
            AppInstance.Language = emLanguage.EN_US;
            AppInstance.TokenCode = "TOKEN";
            var share = new ShareLogin();
            Assert.True(share.WriteLoginInfo());
            Assert.True(share.IsHaveLoginInfo());
            Assert.True(System.IO.File.Exists(Utilities.GetDllPath() + "temp.tmp"));

            UIUtilities.SystemLogout();
            AppInstance.Login_Mode = emLoginMode.None;
            AppInstance.Language = emLanguage.ZH_CN;
            bool dialog = false;
            // If the login form appears anyway, the flag records it and the form is closed, so the
            // test fails instead of hanging.
            TestEnv.WhenShown<FrmLogin>(f => { dialog = true; f.Close(); });
            UIUtilities.OnLoginCompleted += OnCompleted;
            try
            {
                Assert.True(UIUtilities.SystemLogin());
            }
            finally
            {
                UIUtilities.OnLoginCompleted -= OnCompleted;
            }
            Assert.False(dialog);
            Assert.True(completed);
            Assert.Equal("u1", AppInstance.Login_UserNo);
            Assert.Equal("secret", AppInstance.Login_Password);
            Assert.Equal(emLoginMode.Remote, AppInstance.Login_Mode);
            Assert.Equal(emLanguage.EN_US, AppInstance.Language);
            Assert.Equal("F0111,F0120", AppInstance.Function_Code);
            Assert.Equal("R01,R02", AppInstance.Roles);
            Assert.Equal("TOKEN", AppInstance.TokenCode);
            Assert.False(share.IsHaveLoginInfo());
            Assert.False(new ShareLogin().ReadLoginInfo());
        }

        [Fact]
        public void MessageAndQuestionBoxesAndFocus()
        {
            string text = null;
            // MsgBox blocks until its FrmDialog closes, so the click must be armed first.
            TestEnv.WhenShown<FrmDialog>(d => { text = TestEnv.Text(d, "lblMsg"); TestEnv.Click(d, "btnOK"); });
            Utilities.MsgBox("hello");
            Assert.Equal("hello", text);

            TestEnv.WhenShown<FrmSelectDialog>(d => TestEnv.Click(d, "btnOK"));
            // SelectBox returns the DialogResult of whichever button was clicked.
            Assert.Equal(DialogResult.OK, Utilities.SelectBox("go?"));
            TestEnv.WhenShown<FrmSelectDialog>(d => TestEnv.Click(d, "btnCancel"));
            Assert.Equal(DialogResult.Cancel, Utilities.SelectBox("go?"));

            using (var form = new Form())
            {
                var first = new TextBox();
                var second = new TextBox();
                form.Controls.Add(first);
                form.Controls.Add(second);
                form.Show();
                // Focus is first put on the other box, so a passing check shows that SetFocus
                // moved focus through the raw window handle. The form has to be shown for either
                // call to take effect.
                first.Focus();
                Utilities.SetFocus(second.Handle);
                Assert.True(second.Focused);
            }
        }
    }
}
