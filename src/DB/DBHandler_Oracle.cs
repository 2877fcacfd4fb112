/*
 * Creates a DBObj into its own dbobj field and reports success unless construction throws, in
 * which case the exception message is shown in a dialog.
 */
namespace CyreTro.DB
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Oracle数据访问类
    /// </summary>
    public class DBHandler_Oracle : DBHandler
    {
        public DBObj dbobj = null;

        /// <summary>
        /// 通过默认配置打开数据库
        /// </summary>
        /// <returns>是否连接了数据库</returns>
        public override bool OpenDataBase()
        {
            try
            {
                this.dbobj = new DBObj();

                return true;
            }
            catch (Exception ex)
            {
                // The error reaches the user as a dialog; the caller only sees false.
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
    }
}
