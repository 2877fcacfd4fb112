/*
 * Checks the cached lookups in DataBufferUtilities and the tree and menu builders in UIUtilities.
 * After TestEnv.Reset has cleared the caches, the constructor seeds small tables. Some rows have
 * status '1', and others sit under a parent that has it. Each assertion therefore shows both the
 * filtering and the ordering the helpers apply. The caches are emptied by Reset before every test,
 * so no table cached by one test reaches the next.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyreTro.Tests
{
    public class LookupTests
    {
        public LookupTests()
        {
            TestEnv.Reset();
            // 03 is the only inactive entry, and 0101 falls under the 01 prefix.
            TestEnv.Exec("INSERT INTO SYS_DATADIC VALUES ('1', '01', '一楼', 'First', 'G', 'F1', 1, '0'), ('2', '0101', '二楼', 'Second', 'G', 'F2', 2, '0'), ('3', '02', '三楼', 'Third', 'G', 'F3', 3, '0'), ('4', '03', '停用', 'Off', 'G', 'X', 4, '1')");
            TestEnv.Exec("INSERT INTO BASE_CODEPOLICY VALUES ('001', '默认', 'Default', '0'), ('002', '特殊', 'Special', '0'), ('003', '无目录', 'Unused', '0')");
            // C4 is inactive and C5 sits under it. C3 has a NULL name and an empty parent. C1 uses
            // policy 002, C2 uses 001, and C3 has none.
            TestEnv.Exec("INSERT INTO BASE_CATALOG VALUES ('C1', 'A', '甲', NULL, 'PA', '002', NULL, NULL, 1, '0'), ('C2', 'A1', '甲一', 'A', 'PA1', '001', NULL, NULL, 2, '0'), ('C3', 'B', NULL, '', 'PB', NULL, NULL, NULL, 3, '0'), ('C4', 'X', '停用', NULL, 'PX', NULL, NULL, NULL, 4, '1'), ('C5', 'X1', '停用下', 'X', 'PX1', NULL, NULL, NULL, 5, '0')");
            // The groups are inserted out of number order to show the sorting. G2 has no name, and
            // G3 is inactive.
            TestEnv.Exec("INSERT INTO DSBASE_COMPOSE_GROUP VALUES ('G2', '02', NULL, '0'), ('G1', '01', '组一', '0'), ('G3', '03', '停用', '1')");
            TestEnv.Exec("INSERT INTO BASE_TMPCFG VALUES ('T2', '二', 2, '0'), ('T1', '一', 1, '0')");
            TestEnv.Exec("INSERT INTO BASE_CATALOG_GROUP VALUES ('CG1', 'C1', 'M1', '组', 'Group', '0'), ('CG2', 'C1', 'M2', '停', 'Off', '1')");
            // The two Y/N flags differ per drawing. The tests expect LoadImageGroup to keep D1 and
            // D2, whose first flag is Y, and LoadDymData to keep only D1, where both flags are Y.
            TestEnv.Exec("INSERT INTO BASE_DRAWING VALUES ('D1', 'C1', 'A1', '2', 'S', 'G-A', 'Y', 'Y', '0'), ('D2', 'C1', 'B1', '1', 'S', 'G-B', 'Y', 'N', '0'), ('D3', 'C1', 'C1', '1', 'S', 'G-C', 'N', 'Y', '0')");
        }

        [Fact]
        public void DictionaryLookUps()
        {
            // "01" matches 01 and 0101 by prefix. "03" matches only the inactive row, so the
            // result is null.
            Assert.Equal(2, DataBufferUtilities.LoadDictionary("01").Rows.Count);
            Assert.Null(DataBufferUtilities.LoadDictionary("03"));
            Assert.Equal("F1", DataBufferUtilities.GetDictionaryPrefix("01"));
            // The null for "0" shows that GetDictionaryPrefix matches a whole number, not a
            // prefix.
            Assert.Null(DataBufferUtilities.GetDictionaryPrefix("0"));
            Assert.Equal("F2", DataBufferUtilities.GetDictionaryPrefix("01", "二楼"));
            Assert.Equal("02", DataBufferUtilities.GetFloorNo("三楼"));
            Assert.Equal(2, DataBufferUtilities.GetDictionarySort("0101"));
            // A number with no entry sorts as 0.
            Assert.Equal(0, DataBufferUtilities.GetDictionarySort("09"));
            Assert.Equal(1, DataBufferUtilities.GetDictionarySort("01", "一楼"));

            // The language column follows AppInstance.Language.
            AppInstance.Language = emLanguage.EN_US;
            Assert.Equal("F2", DataBufferUtilities.GetDictionaryPrefix("01", "Second"));
            // With English selected, names match the English column, so the Chinese name no longer
            // finds a row. GetFloorNo below still matches the Chinese name.
            Assert.Null(DataBufferUtilities.GetDictionaryPrefix("01", "二楼"));
            Assert.Equal(2, DataBufferUtilities.GetDictionarySort("01", "Second"));
            Assert.Equal("02", DataBufferUtilities.GetFloorNo("三楼"));
        }

        [Fact]
        public void EmptyDictionaryIsAskedAgain()
        {
            // Once the table is emptied, the null result must not be cached: after a row is added,
            // the next call finds it.
            TestEnv.Exec("DELETE FROM SYS_DATADIC");
            Assert.Null(DataBufferUtilities.LoadDictionary("01"));
            TestEnv.Exec("INSERT INTO SYS_DATADIC VALUES ('1', '01', '一楼', 'First', 'G', 'F1', 1, '0')");
            Assert.Equal(1, DataBufferUtilities.LoadDictionary("01").Rows.Count);
        }

        [Fact]
        public void CataloguesAndCodePolicies()
        {
            // Active catalogues reached from an active root only.
            Assert.Equal(new[] { "A", "A1", "B" }, DataBufferUtilities.LoadCatalogData().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["CATALOG_NO"]));
            Assert.Equal("C2", DataBufferUtilities.GetCatalogID("A1"));
            Assert.Equal("PA", DataBufferUtilities.GetCatalogCodePrefix("A"));
            Assert.Equal("B", DataBufferUtilities.GetCatalogNo("C3"));
            // X1 is active, but its parent X is not, so it is not found.
            Assert.Null(DataBufferUtilities.GetCatalogID("X1"));

            Assert.Equal("002", DataBufferUtilities.GetCodePolicyForCatalog("A")["CODEPOLICY_NO"]);
            // B has no policy of its own, and 001 is returned for it.
            Assert.Equal("001", DataBufferUtilities.GetCodePolicyForCatalog("B")["CODEPOLICY_NO"]);
            Assert.Equal("001", DataBufferUtilities.GetCodePolicy("003")["CODEPOLICY_NO"]);
            Assert.Equal("特殊", DataBufferUtilities.GetCodePolicyName("002"));
            AppInstance.Language = emLanguage.EN_US;
            Assert.Equal("Special", DataBufferUtilities.GetCodePolicyName("002"));
            Assert.Null(DataBufferUtilities.GetCodePolicyName("009"));
        }

        [Fact]
        public void GroupsTemplatesAndDrawings()
        {
            // Groups come back in number order, and inactive G3 is left out.
            Assert.Equal(new[] { "01", "02" }, DataBufferUtilities.LoadComposeGroupData().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["COMPOSE_GROUP_NO"]));
            // The rows come back as T1 then T2, the reverse of their insert order.
            Assert.Equal(new[] { "T1", "T2" }, DataBufferUtilities.LoadTempDevice().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["TMPCFG_ID"]));
            // CG2 has status '1', so M1 is the only group.
            Assert.Equal("M1", DataBufferUtilities.LoadCatalogGroup().Rows.Cast<System.Data.DataRow>().Single()["MAT_GROUP_ID"]);
            Assert.Equal("G-A", DataBufferUtilities.LoadDymData().Rows.Cast<System.Data.DataRow>().Single()["GROUP_NAME"]);
            Assert.Equal(new[] { "A1_2", "B1_1" }, DataBufferUtilities.LoadImageGroup().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["NAME"]).OrderBy(n => n));
        }

        [Fact]
        public void MenusAndTreeNestByParent()
        {
            var tv = new TreeView();
            UIUtilities.InitCatalogTree(tv);
            // Only active roots become nodes. B, whose name is NULL, shows a fallback text. Child
            // nodes carry the catalogue id in Tag and the number as their tooltip.
            Assert.Equal(new[] { "甲", "无" }, tv.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("C2", tv.Nodes[0].Nodes[0].Tag);
            Assert.Equal("A1", tv.Nodes[0].Nodes[0].ToolTipText);
            Assert.Empty(tv.Nodes[1].Nodes);

            object clicked = null;
            EventHandler click = (s, e) => clicked = ((ToolStripItem)s).Tag;
            var menu = new ToolStripMenuItem();
            // Each menu item keeps the catalogue id in Tag, which the shared click handler reads
            // back.
            UIUtilities.InitCatalogMenu(menu.DropDownItems, click);
            Assert.Equal(2, menu.DropDownItems.Count);
            ToolStripMenuItem child = (ToolStripMenuItem)((ToolStripMenuItem)menu.DropDownItems[0]).DropDownItems[0];
            Assert.Equal("甲一", child.Text);
            child.PerformClick();
            Assert.Equal("C2", clicked);

            var groups = new ToolStripMenuItem();
            UIUtilities.InitComposeGroupMenu(groups.DropDownItems, click);
            // G2, which has no name, gets the same fallback text as in the tree.
            Assert.Equal(new[] { "组一", "无" }, groups.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            groups.DropDownItems[1].PerformClick();
            Assert.Equal("G2", clicked);
        }
    }
}
