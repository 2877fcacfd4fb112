using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CZStudio.CommonLibrary.DataBaseService;
using CZStudio.CommonLibrary.GeneralLibrary.Security;
using CZStudio.CommonLibrary.GeneralLibrary.Text;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyreTro.Tests
{
    /// <summary>The stand-in server on the address in Config.ini, with one user, for the tests that need it.</summary>
    public class ServerFixture : IDisposable
    {
        public const string UserNo = "u1";
        public const string Password = "secret";
        /// <summary>
        /// Static so that the static Query can reach the file. Only the constructor sets it, so
        /// Query works only once the fixture exists.
        /// </summary>
        public static string DbPath;
        private readonly StandInServer.Server server;

        public ServerFixture()
        {
            // A folder named by a new GUID keeps separate runs from sharing a server file.
            DbPath = Path.Combine(Path.GetTempPath(), "cyretro-server-" + Guid.NewGuid().ToString("N"), "server.db");
            Directory.CreateDirectory(Path.GetDirectoryName(DbPath));
            server = new StandInServer.Server("http://" + AppInstance.AppServer + "/", DbPath);
            server.Start();
            // The password is stored as upper-cased MD5 hex, the same form the login tests expect
            // before encryption.
            Query("INSERT INTO users VALUES ('U1', @p0, 'User One', @p1, 'F0111,F0120', 'R01,R02')", UserNo, MD5Helper.MD5EncryptStringFor32(Password).ToUpper());
        }

        /// <summary>Runs SQL straight on the server's own file.</summary>
        public static DataTable Query(string sql, params object[] values)
        {
            // Each call opens its own connection, so it sees rows the server wrote from its own
            // thread.
            using (var connection = new SqliteConnection("Data Source=" + DbPath))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                // The values bind in order to @p0, @p1 and so on.
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                var table = new DataTable();
                new SqliteDataAdapter(command).Fill(table);
                return table;
            }
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    public static class TestEnv
    {
        /// <summary>Signed out, Chinese, no session, a new local database made from Data/local.sql.</summary>
        public static void Reset()
        {
            // Logout and deleting the saved login come first, so no sign-in from an earlier test
            // is handed over to the next one.
            UIUtilities.SystemLogout();
            new ShareLogin().DeleteLoginInfo();
            AppInstance.Cookie = null;
            AppInstance.SysSignNo = null;
            AppInstance.Login_Mode = emLoginMode.None;
            AppInstance.Language = emLanguage.ZH_CN;
            AppInstance.CloseDatabase();
            // The file is deleted only after the database is closed. The reopened database is
            // empty, so the schema script runs whenever no table exists yet.
            File.Delete(DBConfig_Sqlite.CON_DataBase);
            Assert.True(AppInstance.OpenDatabase());
            if (!AppInstance.localdb.DataIsExists("sqlite_master", "type = 'table'"))
                Assert.True(AppInstance.localdb.dbobj.ExecuteSQL(File.ReadAllText(Utilities.GetDllPath() + "Data/local.sql")));
            // Sets every private static field of DataBufferUtilities to null, so every cached
            // table is reloaded from the new database.
            foreach (FieldInfo field in typeof(DataBufferUtilities).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                field.SetValue(null, null);
        }

        public static void Exec(string sql)
        {
            int rows = 0;
            // The database's error text becomes the assertion message when a statement fails.
            Assert.True(AppInstance.localdb.Execute(sql, ref rows), AppInstance.localdb.dbobj.LastDBErrorInfo);
        }

        public static void SignIn()
        {
            AppInstance.Login_UserNo = ServerFixture.UserNo;
            AppInstance.Login_Password = ServerFixture.Password;
            string code = "", msg = "";
            Assert.True(Login.LoginForRemote(ref code, ref msg), msg);
        }

        /// <summary>Sets SingleLogin in Config.ini beside the library for the action, then puts it back.</summary>
        public static void WithSingleLogin(Action action)
        {
            var ini = new INIFile(AppInstance.GetConfigPath());
            ini.WriteString("Service", "SingleLogin", "true");
            // The finally block always writes false afterwards, not the value that was there
            // before.
            try { action(); }
            finally { ini.WriteString("Service", "SingleLogin", "false"); }
        }

        /// <summary>Once a form of type T shows (for example inside a modal call), acts on it.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            // The timer ticks every 100 ms on the UI thread and picks the newest visible form of
            // type T. It is disposed before act runs, so act runs only once, even if act itself
            // blocks in another modal form.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public static string Text(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        public static void Click(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }

        public static bool WaitFor(Func<bool> done)
        {
            // Checks up to 100 times, 100 ms apart, for about ten seconds in all, then makes one
            // last check for the result.
            for (int i = 0; i < 100 && !done(); i++) System.Threading.Thread.Sleep(100);
            return done();
        }
    }
}
