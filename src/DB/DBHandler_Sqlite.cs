/*
 * Opens a SQLite link from a fixed configuration and stores it in the inherited dbobj property,
 * where the base class's query helpers use it. The finally block closes and discards any link that
 * did not end up connected, whether Connect returned false or an exception was thrown.
 */
namespace CyreTro.DB
{
    using CZStudio.CommonLibrary.DataBaseService;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// SQLite数据访问类
    /// </summary>
    public class DBHandler_Sqlite : DBHandler
    {
        /// <summary>
        /// 通过默认配置打开数据库
        /// </summary>
        /// <returns>是否连接了数据库</returns>
        public override bool OpenDataBase()
        {
            try
            {
                var config = new DBLinkConfig();
                config.DataBase = DBConfig_Sqlite.CON_DataBase;
                config.DataBaseKind = emDBKind.SQLITE;
                config.Password = "<DB_PASSWORD>";
                config.LogSQLToDB_TimeOut = 100000000;
                this.dbobj = new DBLink_Sqlite(config);
                // The result of Connect becomes the method's result; a false here is also cleaned
                // up by the finally block.
                return this.dbobj.Connect();
            }
            catch (Exception ex)
            {
                Utilities.MsgBox(ex.Message);
                return false;
            }
            finally
            {
                // Runs after both return paths; CloseDatabase leaves dbobj null, so the next
                // Execute(string) tries to open again.
                if (!this.IsConnected)
                    this.CloseDatabase();
            }
        }
    }
}
