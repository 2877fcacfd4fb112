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

            sql = "select count(1) from sqlite_master where type = 'table' AND tbl_name = '{0}' and sql like '%{1}%'";
            sql = string.Format(sql, "BASE_DRAWING", "ISNOTDYNAMIC");
            ds = (DataSet)AppInstance.localdb.Execute(sql);
            if (ds == null || ds.Tables[0].Rows.Count == 0 || int.Parse(ds.Tables[0].Rows[0][0].ToString()) == 0)
            {
                //自动补丁, 升级本地数据库: 补充一个扩展属性, 表示不允许绘制动态光影
                sql = "alter table {0} add column {1} {2} not null default {3}";
                sql = string.Format(sql, "BASE_DRAWING", "ISNOTDYNAMIC", "CHAR(1)", "'N'");
                if (!AppInstance.localdb.Execute(sql, ref iNum))
                {
                    return;
                }

                sql = "update base_drawing set ISNOTDYNAMIC = 'Y' where catalog_id in (select catalog_id from base_catalog where catalog_no in ('SWFL', 'SKLN', 'SLNF', 'SLNY', 'SWLN', 'BLMB', 'BLMD', 'TDTG', 'BLMP', 'BLMT', 'BLMZ', 'BLMY','LSGF', 'LSGW', 'LSUW', 'TGSP', 'TGSU', 'TGSV', 'LSUS'))";
                AppInstance.localdb.Execute(sql, ref iNum);
            }
        }
    }
}
