/*
 * Covers Login.LoginForRemote and Login.LoginForLocal against the server's single user and the
 * local BASE_USERS table. A remote sign-in is expected to fill AppInstance and to write or update
 * the local row. That row holds the function codes, the roles, the encrypted password hash and
 * encrypted login info that includes this machine's MAC. LoginForLocal checks against that row,
 * and after a failed local check the row is gone. LocalUser returns null when Execute gives no
 * DataSet, which the Null checks rely on for a missing user.
 */
using System.Data;
using CZStudio.CommonLibrary.GeneralLibrary.Security;
using Xunit;

namespace CyreTro.Tests
{
    [Collection("server")]
    public class LoginTests
    {
        public LoginTests()
        {
            TestEnv.Reset();
        }

        private static DataRow LocalUser()
        {
            DataSet ds = AppInstance.localdb.Execute("SELECT * FROM BASE_USERS WHERE USER_NO = 'u1'");
            return ds == null ? null : ds.Tables[0].Rows[0];
        }

        [Fact]
        public void RemoteSignInFillsStateAndSyncsLocalUser()
        {
            TestEnv.SignIn();

            Assert.True(AppInstance.IsLogin);
            Assert.Equal("U1", AppInstance.Login_UserID);
            Assert.Equal("User One", AppInstance.Login_UserName);
            Assert.Equal("F0111,F0120", AppInstance.Function_Code);
            Assert.Equal("R01,R02", AppInstance.Roles);
            DataRow row = LocalUser();
            Assert.Equal("F0111,F0120", row["FUNCTION_CODE"]);
            // The stored password is the MD5 hex of the password, upper-cased, then DES-encrypted
            // with the key literal.
            Assert.Equal(NetDESHelper.ToDESEncrypt(MD5Helper.MD5EncryptStringFor32("secret").ToUpper(), "CHANGEME"), row["PASSWORD"]);
            // LOGIN_INFO decrypts to a ';'-separated list that must contain the first MAC address
            // this machine reports.
            Assert.Contains(Utilities.GetMacByNetworkInterface()[0], NetDESHelper.ToDESDecrypt((string)row["LOGIN_INFO"], "CHANGEME").Split(';'));

            // A second sign-in updates the row it finds, roles included.
            TestEnv.SignIn();
            // A second sign-in finds the existing row and updates it instead of adding another.
            Assert.Equal("R01,R02", LocalUser()["ROLE_NO"]);
        }

        [Fact]
        public void SingleSignOnKeepsTheToken()
        {
            TestEnv.WithSingleLogin(() =>
            {
                // The token is cleared first, so a non-empty token afterwards must come from this
                // single-sign-on sign-in.
                AppInstance.TokenCode = null;
                TestEnv.SignIn();
                Assert.Equal("U1", AppInstance.Login_UserID);
                Assert.Equal("R01,R02", AppInstance.Roles);
                Assert.False(string.IsNullOrEmpty(AppInstance.TokenCode));
                Assert.Equal("SOLTAREL-FPDS", AppInstance.SysSignNo);
                Assert.Equal("F0111,F0120", LocalUser()["FUNCTION_CODE"]);
            });
        }

        [Fact]
        public void WrongPasswordGivesTheServersMessage()
        {
            AppInstance.Login_UserNo = "u1";
            AppInstance.Login_Password = "wrong";
            string code = "", msg = "";
            Assert.False(Login.LoginForRemote(ref code, ref msg));
            Assert.Equal("用户名或密码错误！", msg);
            Assert.False(AppInstance.IsLogin);
            // A rejected remote sign-in leaves no local row behind.
            Assert.Null(LocalUser());
        }

        [Fact]
        public void OfflineSignInAfterRemote()
        {
            TestEnv.SignIn();
            UIUtilities.SystemLogout();
            AppInstance.Login_UserNo = "u1";
            AppInstance.Login_Password = "secret";
            string code = "", msg = "";
            Assert.True(Login.LoginForLocal(ref code, ref msg), msg);
            Assert.True(AppInstance.IsLogin);
            Assert.Equal("U1", AppInstance.Login_UserID);
            Assert.Equal("User One", AppInstance.Login_UserName);
            Assert.Equal("F0111,F0120", AppInstance.Function_Code);
            Assert.Equal("R01,R02", AppInstance.Roles);
        }

        [Fact]
        public void OfflineSignInFailures()
        {
            string code = "", msg = "";
            AppInstance.Login_UserNo = "nobody";
            Assert.False(Login.LoginForLocal(ref code, ref msg));
            // A user with no local row cannot sign in offline and is told to sign in online once
            // first.
            Assert.Equal("该用户不存在，需要先进行一次联网登录认证！", msg);

            // A wrong password drops the local user, so the next try needs the server.
            TestEnv.SignIn();
            AppInstance.Login_Password = "wrong";
            Assert.False(Login.LoginForLocal(ref code, ref msg));
            Assert.Equal("本地认证失败，需要进行联网登录认证！", msg);
            Assert.Null(LocalUser());

            // LOGIN_INFO written on another machine.
            TestEnv.SignIn();
            // Overwrites LOGIN_INFO with a single foreign MAC, so this machine's address is
            // missing. The test expects code "1" and the row removed.
            TestEnv.Exec("UPDATE BASE_USERS SET LOGIN_INFO = '" + NetDESHelper.ToDESEncrypt("AABBCCDDEEFF", "CHANGEME") + "'");
            msg = "";
            Assert.False(Login.LoginForLocal(ref code, ref msg));
            Assert.Equal("本地认证失败，需要进行联网登录认证！", msg);
            Assert.Equal("1", code);
            Assert.Null(LocalUser());
        }
    }
}
