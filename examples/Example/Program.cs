/*
 * Runs the example window: opens the local database, runs local.sql unless sqlite_master already
 * holds a table row, patches the database, and returns early when opening fails or
 * UIUtilities.CheckValid is false. The menus and the tree come from the library's catalog helpers,
 * each item showing its Tag in a message box, and the database is closed once the window shuts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CyreTro;
using CyreTro.DB;

namespace Example
{
    /// <summary>
    /// The library's start: what the add-in does with it, in one window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            if (!AppInstance.OpenDatabase()) return;
            // sqlite_master lists a SQLite file's schema, so finding no table row there means the
            // file has no schema yet.
            if (!AppInstance.localdb.DataIsExists("sqlite_master", "type = 'table'"))
                AppInstance.localdb.dbobj.ExecuteSQL(File.ReadAllText(Utilities.GetDllPath() + "Data" + Path.DirectorySeparatorChar + "local.sql"));
            PatchDB.PatchDataBase();

            if (!UIUtilities.CheckValid) return;
            new ShareLogin().WriteLoginInfo();
            Utilities.SoftUpdate("example");

            EventHandler click = (s, e) => Utilities.MsgBox(Convert.ToString(((ToolStripItem)s).Tag));
            var catalogMenu = new ToolStripMenuItem("目录");
            UIUtilities.InitCatalogMenu(catalogMenu.DropDownItems, click);
            var groupMenu = new ToolStripMenuItem("构图组");
            UIUtilities.InitComposeGroupMenu(groupMenu.DropDownItems, click);
            var menu = new MenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { catalogMenu, groupMenu });

            var tree = new TreeView { Dock = DockStyle.Fill, ShowNodeToolTips = true };
            UIUtilities.InitCatalogTree(tree);
            tree.ExpandAll();
            tree.NodeMouseDoubleClick += (s, e) => Utilities.MsgBox(Convert.ToString(e.Node.Tag));

            var form = new Form { Text = "CyreTro - " + AppInstance.Login_UserNo, Width = 480, Height = 360, MainMenuStrip = menu };
            form.Controls.Add(tree);
            // The tree is added before the menu so that the menu docks at the top first and the
            // filled tree takes only the space left.
            form.Controls.Add(menu);
            Application.Run(form);
            AppInstance.CloseDatabase();
        }
    }
}
