/*
 * Runs SQL through a shared database link held in dbobj and turns the results into simple values.
 * The base OpenDataBase overloads return false and leave dbobj untouched, so a link exists only
 * once a derived class or a caller sets dbobj. Query helpers fill SqlHelper format templates with
 * string.Format, run them with dbobj.ExecuteSQL, and check DataSetIsEmpty before reading the first
 * row. Only Execute(string) opens the database when dbobj is null; the other helpers use dbobj as
 * they find it. CloseDatabase releases the link and resets dbobj to null, so IsConnected reads
 * false and a later Execute(string) reopens it.
 */
namespace CyreTro.DB
{
    using CZStudio.CommonLibrary.DataBaseService;
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// 数据库访问逻辑
    /// </summary>
    public class DBHandler
    {
        /// <summary>
        /// 实际连接的数据库链接对象
        /// </summary>
        public DBLinkObject dbobj { get; set; }
        /// <summary>
        /// 实际连接的数据库配置类
        /// </summary>
        public DBConfig config { get; set; }
        /// <summary>
        /// 通过默认配置打开数据库
        /// </summary>
        /// <returns>是否连接了数据库</returns>
        public virtual bool OpenDataBase()
        {
            // Without an override no link is created, so Execute(string) on a plain DBHandler
            // returns null.
            return false;
        }
        /// <summary>
        /// 通过配置INDEX打开数据库
        /// </summary>
        /// <param name="dbindex">配置文件索引</param>
        /// <returns>是否连接了数据库</returns>
        public virtual bool OpenDataBase(int dbindex)
        {
            // Returns false without using dbindex.
            return false;
        }

        /// <summary>
        /// 是否已连接数据库
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // A missing link counts as disconnected, so callers can test this before and after
                // CloseDatabase without their own null check.
                if (dbobj == null)
                    return false;
                return dbobj.IsConnected;
            }
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void CloseDatabase()
        {
            if (dbobj == null)
                return;

            // Close runs only on a live link, but Dispose runs either way, so a link that never
            // connected is still released.
            if (dbobj.IsConnected)
                dbobj.Close();

            dbobj.Dispose();

            // Clearing the reference makes IsConnected report false and makes Execute(string) call
            // OpenDataBase again on its next use.
            this.dbobj = null;
        }

        /// <summary>
        /// 根据条件获取最大的号码
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">字段名</param>
        /// <param name="where">查询条件</param>
        /// <returns>返回找到的最大数量，否则为0</returns>
        public int GetMaxNum(string tableName, string colName, string where)
        {
            string sql = SqlHelper.con_maxdata;

            // Table name, column and where text fill template arguments 0, 1 and 2 as given, with
            // no quoting.
            sql = string.Format(sql, tableName, colName, where);
            DataSet ds = null;
            // The value is read from a column named colName, so the query result must carry that
            // name; a failed query, an empty set or a NULL value all give 0, while a value of 42
            // gives 42.
            if (dbobj.ExecuteSQL(sql, ref ds) && !dbobj.DataSetIsEmpty(ds, true) && ds.Tables[0].Rows[0][colName] != DBNull.Value)
                return int.Parse(ds.Tables[0].Rows[0][colName].ToString());
            return 0;
        }

        /// <summary>
        /// 判断表中是否已经存在指定数据
        /// </summary>
        /// <param name="tableName">指定表名</param>
        /// <param name="where">过滤条件</param>
        /// <returns>是否已经存在</returns>
        public bool DataIsExists(string tableName, string where)
        {
            string sql = SqlHelper.con_dataisexists;

            // Unlike GetDictionary, both values are inserted as given, so the where text must
            // already be valid SQL.
            sql = string.Format(sql, tableName, where);

            DataSet ds = null;
            // The query result must have a count column named CNT; a failed or empty query counts
            // as not existing.
            if (dbobj.ExecuteSQL(sql, ref ds) && !dbobj.DataSetIsEmpty(ds, true))
                return int.Parse(ds.Tables[0].Rows[0]["CNT"].ToString()) > 0;
            return false;
        }

        /// <summary>
        /// 根据字典组代码获取字典值信息
        /// </summary>
        /// <param name="groupNo">组代码</param>
        /// <returns>对应的字典信息</returns>
        public DataSet GetDictionary(string groupNo)
        {
            string sql = SqlHelper.con_getdatadictionary;

            // Null becomes an empty group code, and single quotes are doubled, so a'b is written
            // as a''b inside the literal.
            sql = string.Format(sql, (groupNo ?? string.Empty).Replace("'", "''"));
            // Going through Execute(string) opens the database if needed and gives null when no
            // entry matches.
            return Execute(sql);
        }

        /// <summary>
        /// 提供一个可以执行任意SQL的接口
        /// </summary>
        /// <param name="sql">SQL查询语句</param>
        /// <returns>查找到的结果集</returns>
        public DataSet Execute(string sql)
        {
            // An empty statement gives null, the same value as a failed or empty query, so callers
            // cannot tell these apart.
            if (string.IsNullOrEmpty(sql))
                return null;

            // Lazy open: the first query on a closed handler tries the default configuration.
            if (dbobj == null)
                OpenDataBase();

            // If opening failed or is not implemented, dbobj is still null and there is nothing to
            // run against.
            if (dbobj == null)
                return null;

            // 查询结果集
            DataSet result = null;

            // An empty result set is returned as null rather than as an empty DataSet, so callers
            // need only one null check.
            if (!dbobj.ExecuteSQL(sql, ref result) || dbobj.DataSetIsEmpty(result, true))
                return null;

            return result;
        }
        /// <summary>
        /// 提供一个可以执行任意SQL的接口
        /// </summary>
        /// <param name="sql">SQL查询语句</param>
        /// <param name="changeRows">变更行数</param>
        /// <returns>是否执行成功</returns>
        public bool Execute(string sql, ref int changeRows)
        {
            // Unlike the query overload, this one does not open the database first, and an empty
            // sql leaves changeRows unchanged.
            if (string.IsNullOrEmpty(sql))
                return false;

            // 是否执行成功
            bool result = dbobj.ExecuteSQL(sql);

            // LastChangedRows is copied whether or not the statement succeeded.
            changeRows = dbobj.LastChangedRows;

            return result;
        }
    }
}
