/*
 * Static helpers for a WinForms client that manage the login session held in AppInstance and fill
 * menus and a tree view from data tables. CheckValid and SystemLogin first try a shared login
 * record, then fall back to a modal login dialog, and raise OnLoginCompleted(true) on success.
 * SystemLogout clears the session fields and raises the event with false. The catalog menu and the
 * catalog tree are built recursively from one table: root rows have a null or empty
 * PARENT_CATALOG_NO, and each row's CATALOG_NO selects the rows for the next level. The compose
 * group menu is a flat list with one item per row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using CZStudio.CommonLibrary.DataBaseService;
namespace CyreTro
{
   public class UIUtilities
    {
        #region 事件

        /// <summary>
        /// Raised with true after a successful login and with false after logout; every raise
        /// checks for null first, so having no subscribers is allowed.
        /// </summary>
        public static event LoginCompleted OnLoginCompleted;
        #endregion
        #region 属性

        /// <summary>
        /// 菜单是否加载
        /// </summary>
       public static bool IsLoadMenu = false;

        /// <summary>
        /// 上班是否登陆
        /// </summary>
       public static bool CheckValid
       {
           get
           {
               // Reading this property has side effects: when not logged in it runs SystemLogin,
               // which may show a modal dialog. When already logged in it returns true at once.
               bool result = true ;
               if (!AppInstance.IsLogin)
               {
                   result = SystemLogin();
               }
               return result;
           }

       }
        #endregion
        #region 登陆
        /// <summary>
        /// 注销(清除登陆信息)
        /// </summary>
        public static void SystemLogout()
        {
            // Resets the login flag and the user, department, role, function and token fields
            // before subscribers are notified, so handlers see an empty session.
            AppInstance.IsLogin = false;
            AppInstance.Login_UserID = null;
            AppInstance.Login_UserNo = null;
            AppInstance.Login_UserName = null;
            AppInstance.Login_Password = null;
            AppInstance.Login_Dept_ID = null;
            AppInstance.Login_Dept_Name = null;
            AppInstance.Roles = null;
            AppInstance.Function_Code = null;
            AppInstance.FunNOs = null;
            AppInstance.TokenCode = null;
            if (OnLoginCompleted != null)
            {
                OnLoginCompleted(false);
            }
        }


        /// <summary>
        ///系统登陆
        /// </summary>
        /// <returns>是否登陆成功</returns>
        public static bool SystemLogin()
        {
            // When already logged in, nothing runs and the method falls through to return true.
            if (!AppInstance.IsLogin)
            {
                var shareLogin = new ShareLogin();
                // If ReadLoginInfo succeeds, subscribers are notified and then the record is
                // deleted, so a shared record is used once. This branch does not set
                // AppInstance.IsLogin itself.
                if (shareLogin.ReadLoginInfo())
                {
                    if (OnLoginCompleted != null)
                    {
                        OnLoginCompleted(true);
                    }
                    shareLogin.DeleteLoginInfo();
                }
                else
                {
                    //本地文件不存在或为空
                    using (FrmLogin frm = new FrmLogin(emLoginMode.Remote))
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                // IsLogin is set before the log entry and the event so that
                                // handlers see a logged-in state. If either step throws, the
                                // message is shown, the flag is rolled back and false is returned.
                                AppInstance.IsLogin = true;
                                LogHendler.AddLog();
                                if (OnLoginCompleted != null)
                                {
                                    OnLoginCompleted(true);
                                }
                            }
                            catch (Exception ex)
                            {
                                Utilities.MsgBox(ex.Message);
                                AppInstance.IsLogin  = false;
                                return false;
                            }
                        }
                        else
                        {
                            // A dialog result other than OK, such as Cancel, shows the localized
                            // error and reports failure.
                            Utilities.MsgBox(Internationalize.GetResourceString("ERR_LOGINFAIL"));
                            return false;
                        }
                    }
                }
            }
            // Reached when the user was already logged in, after the shared-record path, or after
            // a successful dialog login.
            return true;
        }
        #endregion

        #region 构图组

        /// <summary>
        /// 初始化构图组菜单
        /// </summary>
        /// <param name="items"></param>
        /// <param name="handler"></param>
        public static void InitComposeGroupMenu(ToolStripItemCollection items, EventHandler handler)
        {
            // A null table leaves the items collection unchanged.
            var data = DataBufferUtilities.LoadComposeGroupData();
            if (data == null) return;
            LoadComposeGroup(items, data, handler);
        }

        /// <summary>
        /// 加载构图组
        /// </summary>
        /// <param name="items"></param>
        /// <param name="data"></param>
        private static void LoadComposeGroup(ToolStripItemCollection items, DataTable data, EventHandler handler)
        {
            if(data == null || data.Rows.Count ==0)return;
            ToolStripMenuItem childItem;
            foreach (DataRow row in data.Rows)
            {
                childItem = new ToolStripMenuItem();
                // A null name or id becomes the literal text "无", so a click handler reading Tag
                // gets that text instead of an id.
                childItem.Text = row["COMPOSE_GROUP_NAME"] == DBNull.Value ? "无" : row["COMPOSE_GROUP_NAME"].ToString();
                childItem.Tag = row["COMPOSE_GROUP_ID"] == DBNull.Value ? "无" : row["COMPOSE_GROUP_ID"].ToString();
                // All items share the caller's handler. The handler tells them apart through the
                // sender's Tag.
                childItem.Click += handler;
                items.Add(childItem);
            }
        }
        #endregion

        #region 目录树

        /// <summary>
        /// 初始化目录菜单
        /// </summary>
        /// <param name="items"></param>
        /// <param name="handler"></param>
        public static void InitCatalogMenu(ToolStripItemCollection items,  EventHandler handler)
        {
            var data = DataBufferUtilities.LoadCatalogData();
            if (data == null) return;
            LoadCatalogMenu(items, data, null,handler);
        }

        /// <summary>
        /// 加载目录菜单树
        /// </summary>
        /// <param name="items"></param>
        /// <param name="catalogNo"></param>
        /// <param name="data"></param>
        private static void LoadCatalogMenu(ToolStripItemCollection items,  DataTable data, string catalogNo, EventHandler handler)
        {
            DataRow[] parentRows = null;
            if (string.IsNullOrEmpty(catalogNo))
            {
                 // A null or empty catalogNo selects the root rows, meaning rows whose parent cell
                 // is DBNull or an empty string.
                 parentRows = data.AsEnumerable().Where(c => c["PARENT_CATALOG_NO"] == DBNull.Value || c["PARENT_CATALOG_NO"].ToString().Length ==0).ToArray();
                
            }
            else
            {
                // Equals(object) compares the string with the boxed cell value. It matches only
                // when the cell holds a string with the same text, and a DBNull parent never
                // matches.
                parentRows = data.AsEnumerable().Where(c => catalogNo.Equals(c["PARENT_CATALOG_NO"])).ToArray();
            }
            ToolStripMenuItem childItem;
            if(parentRows == null || parentRows.Length ==0 )return;
            foreach (var row in parentRows)
            {
                childItem = new ToolStripMenuItem();
                childItem.Text = row["ZH_CN"] == DBNull.Value ? "无" : row["ZH_CN"].ToString();
                childItem.Tag = row["CATALOG_ID"] == DBNull.Value ? "无" : row["CATALOG_ID"].ToString();
                childItem.Click += handler;
                items.Add(childItem);
                // Recurses into this item's drop-down. For example, root A with CATALOG_NO "01"
                // gets as submenu items every row whose PARENT_CATALOG_NO is "01". A row with a
                // null CATALOG_NO passes "无", so only rows whose parent text is literally "无"
                // would nest under it.
                LoadCatalogMenu(childItem.DropDownItems, data, row["CATALOG_NO"] == DBNull.Value ? "无" : row["CATALOG_NO"].ToString(),handler);
            }
        }

        /// <summary>
        /// 初始化目录视图
        /// </summary>
        /// <param name="tv"></param>
        public static void InitCatalogTree(TreeView tv)
        {
            var data = DataBufferUtilities.LoadCatalogData();
            if (data == null) return;
            // Nodes are appended to tv.Nodes, and existing nodes are not removed first.
            LoadCatalogTree(tv.Nodes, data, null);
        }

        /// <summary>
        /// 加载目录树
        /// </summary>
        /// <param name="items"></param>
        /// <param name="catalogNo"></param>
        /// <param name="data"></param>
        private static void LoadCatalogTree(TreeNodeCollection items, DataTable data, string catalogNo)
        {
            DataRow[] parentRows = null;
            if (string.IsNullOrEmpty(catalogNo))
            {
                parentRows = data.AsEnumerable().Where(c => c["PARENT_CATALOG_NO"] == DBNull.Value || c["PARENT_CATALOG_NO"].ToString().Length == 0).ToArray();

            }
            else
            {
                parentRows = data.AsEnumerable().Where(c => catalogNo.Equals(c["PARENT_CATALOG_NO"])).ToArray();
            }
            if (parentRows == null || parentRows.Length == 0) return;
            TreeNode childItem;
            foreach (var row in parentRows)
            {
                childItem = new TreeNode();
                childItem.Text = row["ZH_CN"] == DBNull.Value ? "无" : row["ZH_CN"].ToString();
                // The normal and selected states use the same image index.
                childItem.ImageIndex = 10;
                childItem.SelectedImageIndex = 10;
                childItem.Tag = row["CATALOG_ID"] == DBNull.Value ? "无" : row["CATALOG_ID"].ToString();
                // The tooltip shows the catalog number, while Tag keeps the catalog id.
                childItem.ToolTipText = row["CATALOG_NO"] == DBNull.Value ? "无" : row["CATALOG_NO"].ToString();
                items.Add(childItem);
                // Same recursion as the menu: child nodes are those whose PARENT_CATALOG_NO equals
                // this row's CATALOG_NO.
                LoadCatalogTree(childItem.Nodes, data, row["CATALOG_NO"] == DBNull.Value ? "无" : row["CATALOG_NO"].ToString());
            }
        }
        #endregion

    }
}
