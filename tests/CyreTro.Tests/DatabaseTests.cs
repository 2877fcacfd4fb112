using System.Data;
using CyreTro.DB;
using Xunit;

namespace CyreTro.Tests
{
    public class LocalDatabaseTests
    {
        public LocalDatabaseTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void ExecuteLookUpAndCount()
        {
            DBHandler db = AppInstance.localdb;
            int rows = 0;
            // Seeds three rows: 01 and 0101 share the 01 prefix with ORDER_BY 3 and 7, and 02 has
            // status '1'. The lookups below depend on these exact values.
            Assert.True(db.Execute("INSERT INTO SYS_DATADIC VALUES ('1', '01', '一楼', 'First', 'G', 'F1', 3, '0'), ('2', '0101', '二楼', 'Second', 'G', 'F2', 7, '0'), ('3', '02', '三楼', 'Third', 'G', 'F3', 9, '1')", ref rows));
            Assert.Equal(3, rows);
            // A failing statement returns false instead of throwing, and the database's error
            // text, which names the missing table, is left in LastDBErrorInfo.
            Assert.False(db.Execute("INSERT INTO NO_TABLE VALUES (1)", ref rows));
            Assert.Contains("NO_TABLE", db.dbobj.LastDBErrorInfo);

            Assert.True(db.DataIsExists("SYS_DATADIC", "DATADIC_NO = '0101'"));
            Assert.False(db.DataIsExists("SYS_DATADIC", "DATADIC_NO = '03'"));
            // The extra condition is appended after a condition of the handler's own, hence the
            // leading AND. The maximum ORDER_BY over 01 and 0101 is 7, and no match at all yields
            // 0.
            Assert.Equal(7, db.GetMaxNum("SYS_DATADIC", "ORDER_BY", "AND DATADIC_NO LIKE '01%'"));
            Assert.Equal(0, db.GetMaxNum("SYS_DATADIC", "ORDER_BY", "AND GROUP_ID = 'NONE'"));

            // Only active entries, by prefix, in number order.
            DataTable dic = db.GetDictionary("01").Tables[0];
            Assert.Equal(new object[] { "01", "0101" }, new object[] { dic.Rows[0]["DATADIC_NO"], dic.Rows[1]["DATADIC_NO"] });
            // Prefix 02 matches only a row with status '1', so the result is null rather than an
            // empty table. An empty SQL string also yields null from Execute.
            Assert.Null(db.GetDictionary("02"));
            Assert.Null(db.Execute(""));

            // AppInstance.localdb is the same object as db, so closing and reopening through
            // AppInstance changes db.IsConnected in place.
            AppInstance.CloseDatabase();
            Assert.False(db.IsConnected);
            Assert.True(AppInstance.OpenDatabase());
            Assert.True(db.IsConnected);
        }

        [Fact]
        public void PatchMarksStaticDrawingsOnce()
        {
            // The test expects only the drawing under catalogue number SWFL to be marked Y.
            // Running the patch twice checks that a second run leaves both drawings as one run
            // left them.
            TestEnv.Exec("INSERT INTO BASE_CATALOG (CATALOG_ID, CATALOG_NO, STATUS) VALUES ('C1', 'SWFL', '0'), ('C2', 'OTHER', '0')");
            TestEnv.Exec("INSERT INTO BASE_DRAWING (DRAWING_ID, CATALOG_ID) VALUES ('D1', 'C1'), ('D2', 'C2')");
            PatchDB.PatchDataBase();
            PatchDB.PatchDataBase();
            DataTable t = AppInstance.localdb.Execute("SELECT DRAWING_ID, ISNOTDYNAMIC FROM BASE_DRAWING ORDER BY DRAWING_ID").Tables[0];
            Assert.Equal("Y", t.Rows[0]["ISNOTDYNAMIC"]);
            Assert.Equal("N", t.Rows[1]["ISNOTDYNAMIC"]);
        }
    }

    /// <summary>
    /// Joins the xUnit "server" collection, so one ServerFixture and its user serve every test in
    /// the collection.
    /// </summary>
    [Collection("server")]
    public class RemoteSqlTests
    {
        public RemoteSqlTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void QueryExecuteAndError()
        {
            ServerFixture.Query("CREATE TABLE IF NOT EXISTS parts (id TEXT, data BLOB)");
            var db = new DBHandler_Oracle();
            Assert.True(db.OpenDataBase());
            DataSet ds = null;
            // X'00FF10' is a blob literal that is read back below as the bytes 0, 255, 16. Row p2
            // has a NULL blob.
            Assert.True(db.dbobj.ExecuteSQL("INSERT INTO parts VALUES ('p1', X'00FF10'), ('p2', NULL)", ref ds));
            Assert.True(db.dbobj.ExecuteSQL("UPDATE parts SET id = 'P1' WHERE id = 'p1'", ref ds));

            // The column named data is passed as an extra argument, and its values are then
            // expected as byte arrays, with DBNull for the NULL row. The error text serves as the
            // assertion message if the query fails.
            Assert.True(db.dbobj.ExecuteSQL("SELECT id, data FROM parts ORDER BY id", ref ds, "data"), db.dbobj.LastDBErrorInfo);
            // Under SQLite's default binary collation 'P1' (0x50) sorts before 'p2' (0x70), so the
            // renamed row is row 0.
            Assert.Equal("P1", ds.Tables[0].Rows[0]["id"]);
            Assert.Equal(new byte[] { 0, 255, 16 }, ds.Tables[0].Rows[0]["data"]);
            Assert.Equal(System.DBNull.Value, ds.Tables[0].Rows[1]["data"]);

            Assert.True(db.dbobj.ExecuteSQL("DELETE FROM parts", ref ds));
            Assert.True(db.dbobj.ExecuteSQL("SELECT COUNT(1) CNT FROM parts", ref ds));
            // SQLite returns COUNT as a 64-bit integer, hence the 0L.
            Assert.Equal(0L, ds.Tables[0].Rows[0]["CNT"]);

            Assert.False(db.dbobj.ExecuteSQL("SELECT * FROM no_such_table", ref ds));
            Assert.Contains("no_such_table", db.dbobj.LastDBErrorInfo);
            // An empty SQL string counts as a failure, not as a success that returns nothing.
            Assert.False(db.dbobj.ExecuteSQL("", ref ds));
            db.CloseDatabase();
        }

        [Fact]
        public void UsageLogWritesOneRow()
        {
            AppInstance.Login_UserID = "U9";
            // Apostrophes in the user number and name check that the log insert copes with quote
            // characters. The lookup doubles the quote to match them.
            AppInstance.Login_UserNo = "o'neil";
            AppInstance.Login_UserName = "O'Neil";
            LogHendler.AddLog();
            // AddLog returns before the row is on the server, so the check polls through WaitFor
            // for about ten seconds.
            Assert.True(TestEnv.WaitFor(() => ServerFixture.Query("SELECT * FROM cad_log WHERE user_no = 'o''neil'").Rows.Count == 1));
            DataRow row = ServerFixture.Query("SELECT * FROM cad_log WHERE user_no = 'o''neil'").Rows[0];
            Assert.Equal("U9", row["user_id"]);
            Assert.Equal("O'Neil", row["user_name"]);
            Assert.Equal("FSDESIGN", row["sys_name"]);
            Assert.Equal(32, ((string)row["log_id"]).Length);
        }
    }
}
