/*
 * Sends one SQL statement to a remote web endpoint and turns the JSON reply into a success flag
 * and, for queries, a DataSet. ExecuteSQL checks connectivity and input, decides between query and
 * execute, encrypts the statement, wraps it in a one-element JSON list, URL-encodes it and posts
 * it as a form. Failures are recorded in LastDBErrorInfo and returned as false rather than thrown.
 * Connect and CloseDataBase only set IsConnected, which ExecuteSQL never reads.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CZStudio.CommonLibrary.GeneralLibrary.Serializer;
using CZStudio.CommonLibrary.GeneralLibrary.Net;
using CZStudio.CommonLibrary.GeneralLibrary.Security;


namespace CyreTro.DB
{
    /// <summary>
    /// 数据库操作类。
    /// </summary>
    public class DBObj
    {
        /// <summary>
        /// 最后一次数据库错误描述。
        /// </summary>
        public string LastDBErrorInfo { get; set; }

        /// <summary>
        /// 执行Sql语句的方法。
        /// </summary>
        /// <param name="sql">待执行的Sql语句。</param>
        /// <param name="ds">输出参数：数据集。</param>
        /// <param name="blobColName">blob字段名。</param>
        /// <returns>返回布尔值，表示是否成功。</returns>
        public bool ExecuteSQL(string sql, ref DataSet ds, string blobColName = null)
        {
            // Connectivity is checked first, so with no connection an empty sql still reports the
            // connection message.
            if (NetUtil.IsConnectInternet() == false)
            {
                LastDBErrorInfo = "请先连接互联网！";
                return false;
            }

            if (sql == null || sql.Length == 0)
            {
                LastDBErrorInfo = "请传入Sql语句！";
                return false;
            }

            try
            {
                string executeType = "query";
                // The trimmed, upper-cased text decides the mode; for example "  update t set a=1"
                // becomes "execute", while SELECT or any other leading word stays "query" and
                // expects a table reply.
                if (sql.Trim().ToUpper().StartsWith("INSERT") || sql.Trim().ToUpper().StartsWith("UPDATE") || sql.Trim().ToUpper().StartsWith("DELETE"))
                {
                    executeType = "execute";
                }

                // Encryption must follow classification, because the encrypted text no longer
                // starts with the keyword.
                sql = NetDESHelper.ToDESEncrypt(sql, "<DESKEY>");
                List<string> sqlList = new List<string>();
                sqlList.Add(sql);

                string sqlData = JsonHelper.Serialize(sqlList); //序列化

                // URL-encoding keeps characters such as & and = in the JSON from splitting the
                // form fields.
                sqlData = Utilities.UrlEncode(sqlData);


                string postData = "sqlList=" + sqlData + "&executeType=" + executeType;

                string resultData = Utilities.PostData(AppInstance.DBQueryUrl, postData, System.Text.Encoding.UTF8, false, "application/x-www-form-urlencoded", "POST", 0);
                if (resultData == null || resultData.Length == 0)
                {
                    LastDBErrorInfo = "获取数据失败！";
                    return false;
                }

                if (executeType == "query")
                {
                    WebAPIResult_Table tableResult = (WebAPIResult_Table)JsonHelper.DeSerialize(resultData, typeof(WebAPIResult_Table));
                    if (tableResult == null)
                    {
                        LastDBErrorInfo = "获取数据失败！";
                        return false;
                    }

                    // The status must equal "OK" exactly, case included; otherwise the server's
                    // message becomes the error text.
                    if (!"OK".Equals(tableResult.status))
                    {
                        LastDBErrorInfo = tableResult.message;
                        return false;
                    }

                    ds = new DataSet();
                    // Copy gives the new DataSet its own table instance.
                    ds.Tables.Add(tableResult.rows.Copy());

                    // The blob conversion runs only when the first table has at least one row; ds
                    // cannot be null at this point.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (blobColName != null && blobColName.Length > 0)
                        {
                            // Base64 text is decoded into a temporary byte[] column named with a
                            // trailing underscore, then the original is dropped and the temporary
                            // column renamed, so callers see the same name with a byte[] type.
                            // DBNull rows stay null, and a missing column throws into the catch
                            // below.
                            ds.Tables[0].Columns.Add(blobColName + "_", typeof(byte[]));
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                if (dr[blobColName] == System.DBNull.Value)
                                {
                                    continue;
                                }
                                dr[blobColName + "_"] = Base64Helper.Decrypt(dr[blobColName].ToString());
                            }

                            ds.Tables[0].Columns.Remove(blobColName);
                            ds.Tables[0].Columns[blobColName + "_"].ColumnName = blobColName;
                        }

                    }
                }
                else
                {
                    WebAPIResult_Base webAPIResult = (WebAPIResult_Base)JsonHelper.DeSerialize(resultData, typeof(WebAPIResult_Base));
                    if (webAPIResult == null)
                    {
                        LastDBErrorInfo = "获取数据失败！";
                        return false;
                    }

                    if (!"OK".Equals(webAPIResult.status))
                    {
                        LastDBErrorInfo = webAPIResult.message;
                        return false;
                    }
                }

                // For execute statements ds is left as the caller passed it.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including from deserialization or the blob step, becomes a false
                // return with its message.
                LastDBErrorInfo = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void CloseDataBase() {
            this.IsConnected = false;
        }

        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <returns>是否连接成功</returns>
        public bool Connect()
        {
            // Only internet reachability is tested; no server is contacted.
            this.IsConnected = NetUtil.IsConnectInternet();
            return this.IsConnected;
        }

        public bool IsConnected { get; set; }

        /// <summary>
        /// 判断DataSet是否为空。
        /// </summary>
        /// <param name="ds">数据集。</param>
        /// <param name="isCheckRow">是否检查行数。</param>
        /// <returns>返回布尔值，表示是否为空。</returns>
        public bool DataSetIsEmpty(DataSet ds, bool isCheckRow)
        {
            // Only the first table is checked for rows, and with isCheckRow false any table at all
            // counts as not empty.
            if (ds == null || ds.Tables.Count == 0)
            {

                return true;
            }

            if (isCheckRow == true && ds.Tables[0].Rows.Count == 0)
            {
                return true;
            }

            return false;
        }
    }
}
