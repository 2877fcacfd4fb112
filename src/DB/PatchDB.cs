/*
 * Upgrades the local database once by checking whether BASE_DRAWING has an ISNOTDYNAMIC column
 * and, if not, adding it as CHAR(1) defaulting to 'N'. A follow-up patch statement runs only after
 * the column was added successfully.
 */
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace CyreTro.DB
{
    /// <summary>
    /// 数据库补丁。
    /// </summary>
    public class PatchDB
    {
        /// <summary>
        /// 数据库补丁。
        /// </summary>
        public static void PatchDataBase()
        {
            int iNum = 0;
            string sql;
            DataSet ds;

            sql = SqlHelper.con_table_havecol;
            sql = string.Format(sql, "BASE_DRAWING", "ISNOTDYNAMIC");
            ds = AppInstance.localdb.Execute(sql);
            // The check result is read as a count; a null DataSet, no rows or a zero count all
            // mean the column is missing.
            if (ds == null || ds.Tables[0].Rows.Count == 0 || int.Parse(ds.Tables[0].Rows[0][0].ToString()) == 0)
            {
                //自动补丁, 升级本地数据库: 补充一个扩展属性, 表示不允许绘制动态光影
                sql = SqlHelper.con_table_addcol_default;
                sql = string.Format(sql, "BASE_DRAWING", "ISNOTDYNAMIC", "CHAR(1)", "'N'");
                if (!AppInstance.localdb.Execute(sql, ref iNum))
                {
                    return;
                }

                sql = SqlHelper.con_patch_notdynamic;
                // The outcome of the follow-up statement is not checked.
                AppInstance.localdb.Execute(sql, ref iNum);
            }
        }
    }
}
