/*
 * Writes a login record to an Oracle database on a separate thread so the caller does not wait.
 * The worker returns early when there is no internet connection or the database will not open.
 * Otherwise it formats an insert template with a new GUID, the quote-escaped user fields and the
 * local time. It closes the database after an open succeeds and discards any error.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using CZStudio.CommonLibrary.GeneralLibrary.Net;

namespace CyreTro 
{
	public class LogHendler
	{
		/// <summary>
		/// 记录日志
		/// </summary>
		public static void AddLog()
		{
			// Each call starts a new thread. Threads default to foreground, so a running insert
			// can keep the process alive until it ends.
			System.Threading.Thread th = new System.Threading.Thread(AddLogEntity);
			th.Start();
		}

		private static void AddLogEntity()
		{
			if (!NetUtil.IsConnectInternet()) return;
			CyreTro.DB.DBHandler_Oracle db = new CyreTro.DB.DBHandler_Oracle();
			if (!db.OpenDataBase())
			{
				return;
			}
			try
			{
				DateTimeOffset dt = DateTimeOffset.Now;
				string sql = CyreTro.DB.SqlHelper.con_add_cadlog;
				// The "N" format gives 32 hex digits with no hyphens, which are then uppercased.
				sql = string.Format(sql, Guid.NewGuid().ToString("N").ToUpper(), SqlText(AppInstance.Login_UserID), SqlText(AppInstance.Login_UserNo), SqlText(AppInstance.Login_UserName), dt.ToString("yyyy-MM-dd HH:mm:ss"), "FSDESIGN", "用户版本:2.32~用户登录成功!");
				DataSet ds = null;
				if (!db.dbobj.ExecuteSQL(sql, ref ds, null))
				{
					// The empty catch below catches this exception, so a failed insert ends
					// silently.
					throw new Exception(db.dbobj.LastDBErrorInfo+"\r\n"+sql);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				db.CloseDatabase();
			}
		}

		private static string SqlText(object value)
		{
			// Quotes are doubled so values stay inside SQL string literals, for example a'b
			// becomes a''b. A null value becomes an empty string.
			return Convert.ToString(value).Replace("'", "''");
		}
	}
}
