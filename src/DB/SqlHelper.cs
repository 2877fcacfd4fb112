/*
 * Holds the SQL text a SQLite-backed program runs against its local tables: users and login data,
 * drawings and their history, catalogs, data dictionary, products, materials, attributes,
 * constraints, configuration rules and selection cases. The class has no methods and no instance
 * state, only public string fields grouped by region. Most strings are composite format strings
 * whose {0}, {1} and {2} slots a caller fills with string.Format before execution, and some reuse
 * or reorder slots. One insert uses named @ parameters instead, so its values are bound by the
 * command rather than formatted in.
 */
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using CZStudio.CommonLibrary.GeneralLibrary;
using CZStudio.CommonLibrary.DataBaseService;

namespace CyreTro.DB
{
    /// <summary>
    /// Every member is a string field, so a caller picks one, supplies its placeholder values in
    /// slot order, then executes it. Slot order matters: con_chgpass and con_updatepass put the
    /// user number in {0} and the password in {1}. con_maxdata uses {1} twice, once inside MAX and
    /// once as the column alias, and appends {2} after WHERE 1 = 1, so {2} must be empty or begin
    /// with AND. For example, formatting it with "T", "C" and "" gives SELECT MAX(C) C FROM T WHERE
    /// 1 = 1. Fields declared static string rather than const can be reassigned at runtime and are
    /// read at each use instead of being inlined.
    /// </summary>
    public class SqlHelper
    {
        #region 私有方法
        /// <summary>
        /// 判断表中某个字段是否存在
        /// </summary>
        public const string con_table_havecol = "select count(1) from sqlite_master where type = 'table' AND tbl_name = '{0}' and sql like '%{1}%'";
        /// <summary>
        /// 向指定表中增加字段，并设置默认值
        /// </summary>
        public const string con_table_addcol_default = "alter table {0} add column {1} {2} not null default {3}";

        /// <summary>
        /// Marks drawings as not dynamic by setting ISNOTDYNAMIC to 'Y' on every BASE_DRAWING row
        /// whose catalog_id belongs to a BASE_CATALOG row with one of the nineteen listed catalog
        /// numbers. It has no placeholders, so it runs verbatim and passes through string.Format
        /// unchanged. Running it twice has the same effect as running it once, because it only
        /// writes a fixed value. Rows outside the list are left untouched, not reset to another
        /// value. If no catalog matches, the subquery is empty and nothing is updated. The
        /// ISNOTDYNAMIC column must already exist, because SQLite rejects an UPDATE that names an
        /// unknown column.
        /// </summary>
        public const string con_patch_notdynamic = @"update base_drawing set ISNOTDYNAMIC = 'Y' where catalog_id in (select catalog_id from base_catalog where catalog_no in ('SWFL', 'SKLN', 'SLNF', 'SLNY', 'SWLN', 'BLMB', 'BLMD', 'TDTG', 'BLMP', 'BLMT', 'BLMZ', 'BLMY','LSGF', 'LSGW', 'LSUW', 'TGSP', 'TGSU', 'TGSV', 'LSUS'))";
        #endregion

        #region 数据抽取、生成及更新动作
        /// <summary>
        /// 添加CAD操作日志
        /// </summary>
        public const string con_add_cadlog = "INSERT INTO cad_log VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')";


        /// <summary>
        /// 修改用户密码
        /// </summary>
        public const string con_chgpass = "UPDATE BASE_USERS SET PASSWORD = '{1}' WHERE USER_NO = '{0}'";

        /// <summary>
        /// 判断表中字段是否存在
        /// </summary>
        public const string con_field_exists = "select COUNT(1) CNT from sqlite_master where type = 'table' and name = '{0}' AND SQL LIKE '%{1}%'";

        /// <summary>
        /// 向指定表中增加字段
        /// </summary>
        public const string con_field_add = "ALTER TABLE {0} ADD COLUMN {1} {2}";
        /// <summary>
        /// 清空本地用户表
        /// </summary>
        public const string con_delusers = "DELETE FROM BASE_USERS";

        /// <summary>
        /// 删除指定的用户
        /// </summary>
        public const string con_deluser = "DELETE FROM BASE_USERS WHERE USER_NO = '{0}'";

        /// <summary>
        /// 更新本地当前登录用户登录信息
        /// </summary>
        public const string con_update_usermac = "UPDATE BASE_USERS SET LOGIN_INFO = '{0}'";

        /// <summary>
        /// 修改用户密码
        /// </summary>
        public const string con_updatepass = "UPDATE BASE_USERS SET PASSWORD = '{1}' WHERE USER_NO = '{0}'";

        /// <summary>
        /// 删除本地用户
        /// </summary>
        public const string con_dellocaluser = "DELETE FROM BASE_USERS WHERE USER_NO = '{0}'";

        /// <summary>
        /// 登录
        /// </summary>
        public const string con_login = "SELECT USER_ID, USER_NO, USER_NAME, DEPT_ID, DEPT_NAME, FUNCTION_CODE, ROLE_NO FROM BASE_USERS WHERE USER_NO = '{0}' AND PASSWORD = '{1}' AND FUNCTION_CODE IS NOT NULL";

        /// <summary>
        /// 取得用户登录的mac地址
        /// </summary>
        public const string con_getmac = "SELECT LOGIN_INFO FROM BASE_USERS WHERE USER_NO = '{0}'";

        /// <summary>
        /// （超级管理员）更新指定用户的权限串
        /// </summary>
        public const string con_update_functioncode = "UPDATE BASE_USERS SET FUNCTION_CODE = '{1}', ROLE_NO = '{2}' WHERE USER_NO = '{0}'";

        /// <summary>
        /// 添加用户
        /// </summary>
        public const string con_add_base_users = "INSERT INTO BASE_USERS (USER_ID, USER_NO, USER_NAME, PASSWORD, DEPT_ID, DEPT_NAME, LOGIN_INFO, FUNCTION_CODE) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}')";

        /// <summary>
        /// 判断指定数据是否在指定表中存在
        /// </summary>
        public const string con_dataisexists = "SELECT COUNT(1) CNT FROM {0} WHERE {1}";

        /// <summary>
        /// 取指定数据的最大值
        /// </summary>
        public const string con_maxdata = "SELECT MAX({1}) {1} FROM {0} WHERE 1 = 1 {2}";

        /// <summary>
        /// 删除指定表中的符合指定条件的记录
        /// </summary>
        public const string con_deletedata = "DELETE FROM {0} WHERE 1 = 1 AND {1};";

        /// <summary>
        /// 获取当前图形最后发布版SQL
        /// </summary>
        public static string con_getimagelastver = "SELECT DRAWING_ID, DRAWING_VERSION FROM BASE_DRAWING WHERE IMG_NAME = '{0}' AND ISCURVER = 'Y'";

        /// <summary>
        /// 保存图形修改记录
        /// </summary>
        public static string con_addimagehis = "INSERT INTO BASE_DRAWING_HIS (DRAWING_ID) VALUES ('{0}')";

        /// <summary>
        /// 清除20个以后的图形历史记录
        /// </summary>
        public static string con_delover20his = @"delete from base_drawing_his where (select count(drawing_his_id) from base_drawing_his )> 20 and drawing_his_id in (select drawing_his_id from base_drawing_his order by drawing_his_id desc limit(select count(drawing_his_id) from base_drawing_his) offset 20 ) ";

        /// <summary>
        /// 查询图形历史记录
        /// </summary>
        public static string con_getdrawing_his = "SELECT a.DRAWING_ID, DRAWING_VERSION, IMG_NAME, DRAW_STYLE, DRAW_TYPE, CODE_PREFIX, D_SEARCHPOLICY_NO, D_SEARCHPOLICY_NAME, ISINVERTEDEMBED, ISFLOORHEIGTH, DISTANCE_DYNAMIC, ISCOPYVIRTICAL, ISNOTDYNAMIC from BASE_DRAWING_HIS c, BASE_DRAWING a, BASE_CATALOG b WHERE c.DRAWING_ID = a.DRAWING_ID AND a.CATALOG_ID = b.CATALOG_ID AND a.STATUS = '0' AND b.STATUS = '0'";

        /// <summary>
        /// 取得动态组名称中符合开口块的组名称
        /// </summary>
        public static string con_getdrawinginverted = "SELECT GROUP_NAME FROM BASE_DRAWING WHERE GROUP_NAME IN ({0}) AND ISINVERTEDEMBED = 'Y'";
        /// <summary>
        /// 根据图形名称取得图形信息
        /// </summary>
        public static string con_getdrawingforimgname = "SELECT DRAWING_ID, GROUP_NAME FROM BASE_DRAWING WHERE IMG_NAME = '{0}' AND STATUS = '0' AND ISCURVER = 'Y'";

        /// <summary>
        /// Returns the id, number and name of each BASE_CURRENCY row whose STATUS is '0', the same
        /// filter most queries in this class apply. It takes no placeholders. It has no ORDER BY,
        /// so rows come back in whatever order SQLite yields them. A caller that shows or indexes
        /// currencies in a stable order has to sort the result itself. It is a static field, not a
        /// const, so its text is read from the field at each use.
        /// </summary>
        public static string con_getcurrency = "SELECT CURRENCY_ID, CURRENCY_NO, CURRENCY_NAME FROM BASE_CURRENCY WHERE STATUS = '0'";

        /// <summary>
        /// Lists products with the same three filters con_getproduct applies inside its subquery:
        /// STATUS '0', ISCURVER 'Y' and ISAUDITED 'Y'. Only PRODUCT_ID, MATERIAL_NO, VERSION and
        /// ISNEEDCONFIG are returned. Unlike con_getproduct, it joins no material, cost or catalog
        /// table. A product therefore appears here even when it has no matching MM_MATERIALS or
        /// COBASE_COST_TEMPLATE_ITEM row, which would drop it from con_getproduct. It has no LIMIT
        /// 0, 50 cap and no ORDER BY. It takes no placeholders, so it can be run as written.
        /// </summary>
        public static string con_thinprodinfo = @"SELECT PRODUCT_ID, MATERIAL_NO, VERSION, ISNEEDCONFIG FROM DSBASE_PRODUCT WHERE STATUS = '0' AND ISCURVER = 'Y' AND ISAUDITED = 'Y'";
        #endregion

        #region 数据字典
        /// <summary>
        /// Returns every active data dictionary row with the same columns and sort as
        /// con_getdatadictionary, but without that query's DATADIC_NO LIKE '{0}%' prefix filter.
        /// With the filter, a prefix of AB becomes LIKE 'AB%' and keeps only numbers beginning with
        /// AB. Without it, all rows are loaded at once. Sorting by DATADIC_NO first and ORDER_BY
        /// second keeps entries with the same number together in their configured order. A caller
        /// grouping by DATADIC_NO can rely on that adjacency. There are no placeholders, so the
        /// text needs no formatting.
        /// </summary>
        public const string con_getdatadictionary_all = "SELECT DATADIC_ID, DATADIC_NO, ZH_CN, EN_US, GROUP_ID, CODE_PREFIX, ORDER_BY FROM SYS_DATADIC WHERE STATUS = '0' ORDER BY DATADIC_NO ASC, ORDER_BY ASC";

        /// <summary>
        /// 查询数据字典
        /// </summary>
        public const string con_getdatadictionary = "SELECT DATADIC_ID, DATADIC_NO, ZH_CN, EN_US, GROUP_ID, CODE_PREFIX, ORDER_BY FROM SYS_DATADIC WHERE STATUS = '0' AND DATADIC_NO LIKE '{0}%' ORDER BY DATADIC_NO ASC, ORDER_BY ASC";
        #endregion

        #region 编码规则
        /// <summary>
        /// 取得最新的编码规则
        /// </summary>
        public const string con_getcodeprolicy = "SELECT a.*, b.CATALOG_NO FROM BASE_CODEPOLICY a LEFT JOIN BASE_CATALOG b ON a.CODEPOLICY_NO = b.CODEPOLICY_NO WHERE b.STATUS = '0' AND a.STATUS = '0'";
        #endregion

        #region 产品一级目录
        /// <summary>
        /// Builds the active catalog tree with a recursive common table expression. The anchor
        /// selects roots: rows with STATUS '0' whose PARENT_CATALOG_NO is NULL or has zero length.
        /// The recursive part adds each active row whose PARENT_CATALOG_NO equals a CATALOG_NO
        /// already collected. An active row whose parent is inactive, or whose chain never reaches
        /// a root, is therefore left out. With root A, child B of A and child C of B, disabling B
        /// also drops C. UNION ALL keeps repeats, so a CATALOG_NO shared by two reachable rows
        /// yields extra child rows. The final sort is by CATALOG_NO alone, not by depth.
        /// </summary>
        public const string con_getcatalog = "WITH RECURSIVE cte(CATALOG_ID, CATALOG_NO, ZH_CN, PARENT_CATALOG_NO, CODE_PREFIX, D_SEARCHPOLICY_NO, D_SEARCHPOLICY_NAME, ORDER_BY) AS( SELECT CATALOG_ID, CATALOG_NO, ZH_CN, PARENT_CATALOG_NO, CODE_PREFIX, D_SEARCHPOLICY_NO, D_SEARCHPOLICY_NAME, ORDER_BY FROM BASE_CATALOG WHERE (PARENT_CATALOG_NO IS NULL OR LENGTH(PARENT_CATALOG_NO) = 0) AND STATUS = '0' UNION ALL SELECT a.CATALOG_ID, a.CATALOG_NO, a.ZH_CN, a.PARENT_CATALOG_NO, a.CODE_PREFIX, a.D_SEARCHPOLICY_NO, a.D_SEARCHPOLICY_NAME, a.ORDER_BY FROM BASE_CATALOG AS a INNER JOIN cte ON a.PARENT_CATALOG_NO = cte.CATALOG_NO WHERE a.STATUS = '0' ) SELECT* FROM cte order by CATALOG_NO asc";
        #endregion

        #region 参数组合
        /// <summary>
        /// 查询要素组合分组
        /// </summary>
        public const string con_getcomposegroup = "SELECT COMPOSE_GROUP_ID, COMPOSE_GROUP_NO, COMPOSE_GROUP_NAME, STATUS FROM DSBASE_COMPOSE_GROUP WHERE STATUS = '0' ORDER BY COMPOSE_GROUP_NO ASC";

        /// <summary>
        /// 查询分组下共有多少个参数组合(根据适用类型判断)
        /// </summary>
        public const string con_getcompose = "SELECT * FROM DSBASE_COMPOSE WHERE COMPOSE_GROUP_ID = '{0}' {1} AND STATUS = '0'";

        /// <summary>
        /// 查询参数组合下共有多少个组合要素
        /// </summary>
        public const string con_getcompose_item = "SELECT * FROM DSBASE_COMPOSE_ITEM WHERE COMPOSE_ID = '{0}' AND STATUS = '0'";

        /// <summary>
        /// Narrows con_getcompose_item, which returns all active items of one composition, to the
        /// single sequence given in {1}. Both slots are wrapped in quotes, so they are compared as
        /// SQL string literals. Formatting it with X and 3 gives COMPOSE_ID = 'X' AND SEQ = '3'.
        /// Only rows with STATUS '0' qualify. If nothing matches, the result is empty rather than
        /// an error. It is declared static rather than const, unlike its neighbours in this region,
        /// so its value is read from the field at run time.
        /// </summary>
        public static string con_getcompose1_item = "SELECT * FROM DSBASE_COMPOSE_ITEM WHERE STATUS = '0' AND COMPOSE_ID = '{0}' AND SEQ = '{1}'";
        #endregion

        #region 表格要素

        /// <summary>
        /// 取得所有图形信息
        /// </summary>
        public const string con_getdrawing = @"SELECT DRAWING_ID, DRAWING_VERSION, IMG_NAME, DRAW_STYLE, DRAW_TYPE, CODE_PREFIX, D_SEARCHPOLICY_NO, D_SEARCHPOLICY_NAME, ISINVERTEDEMBED, ISFLOORHEIGTH, DISTANCE_DYNAMIC, ISCOPYVIRTICAL, ISNOTDYNAMIC, TITLE from BASE_DRAWING a, BASE_CATALOG b WHERE a.CATALOG_ID = b.CATALOG_ID {0} AND ISCURVER = 'Y' AND a.STATUS = '0' ORDER BY TITLE ASC, IMG_NAME ASC";

        /// <summary>
        /// 点击表格要素时查看此表格要素下所有类型的要素
        /// </summary>
        public const string con_getdrawingfromid = "select DRAWING_ID, CATALOG_ID, DRAWING_VERSION, DRAW_STYLE, DRAW_TYPE, IMG_NAME, GROUP_NAME from base_drawing where status = '0' and iscurver = 'Y' and GROUP_NAME IN(select group_name from base_drawing where DRAWING_ID = '{0}') {1}";

        /// <summary>
        /// 删除本地图形
        /// </summary>
        public const string con_deletedrawing = "DELETE FROM BASE_DRAWING WHERE DRAWING_ID = '{0}'";

        /// <summary>
        /// 通过ID取得图形信息
        /// </summary>
        public const string con_getfulldrawing = @"select b.CATALOG_NO, b.ZH_CN CATALOG_NAME, b.PRICEPOLICY_NO, c.ZH_CN PRICEPOLICY_NAME, b.CODE_PREFIX, b.D_SEARCHPOLICY_NO, b.D_SEARCHPOLICY_NAME, a.* FROM BASE_DRAWING a, BASE_CATALOG b, BASE_PRICEPOLICY c WHERE a.CATALOG_ID = b.CATALOG_ID AND b.PRICEPOLICY_NO = c.PRICEPOLICY_NO AND c.STATUS = '0' AND a.STATUS = '0' AND DRAWING_ID = '{0}'";

        /// <summary>
        /// 获取指定组NO及样式组合下所有要素的动态块长宽高
        /// </summary>
        public const string con_drawingcurver = "SELECT DRAWING_ID, IMG_NAME || '_' || DRAWING_VERSION NAME, DY_LENGTH, DY_WIDTH, DY_HEIGHT, DY_OFFSET FROM BASE_DRAWING WHERE STATUS = '0' AND DRAW_STYLE = '{1}' AND GROUP_NAME = '{0}' AND ISCURVER = 'Y'";

        /// <summary>
        /// Returns one row per current active drawing, with its display name, DRAW_STYLE and
        /// GROUP_NAME. The name is built the same way as in con_drawingcurver, by joining IMG_NAME
        /// and DRAWING_VERSION with an underscore. For example, IMG_NAME ABC at version 2 gives
        /// ABC_2. In SQLite, concatenation with a NULL yields NULL, so a row with a null name or
        /// version gets a null NAME. con_drawingcurver fills GROUP_NAME and DRAW_STYLE from its
        /// placeholders and returns sizes. This query takes no placeholders and returns that group
        /// and style pair for every current drawing at once.
        /// </summary>
        public const string con_drawingcurver_all = "SELECT IMG_NAME || '_' || DRAWING_VERSION NAME, DRAW_STYLE, GROUP_NAME FROM BASE_DRAWING WHERE STATUS = '0' AND ISCURVER = 'Y'";

        /// <summary>
        /// 通过图形名称取得图形信息
        /// </summary>
        public const string con_getfulldrawing_name = @"select b.CATALOG_NO, b.ZH_CN CATALOG_NAME,b.PRICEPOLICY_NO, c.ZH_CN PRICEPOLICY_NAME, b.CODE_PREFIX, b.D_SEARCHPOLICY_NO, b.D_SEARCHPOLICY_NAME, a.* FROM BASE_DRAWING a, BASE_CATALOG b, BASE_PRICEPOLICY c WHERE a.CATALOG_ID = b.CATALOG_ID AND b.PRICEPOLICY_NO = c.PRICEPOLICY_NO AND c.STATUS = '0' AND a.STATUS = '0' AND GROUP_NAME = '{0}' AND DRAW_STYLE = '{1}' AND ISCURVER = 'Y' LIMIT 1";

        /// <summary>
        /// 通过名称和版本取得图形最后一个发布版
        /// </summary>
        public const string con_getdrawing_info = "SELECT DRAWING_ID, DRAWING_VERSION, ISCURVER, OFFSET_HEIGHT, ROTATE, SCALE_X, SCALE_Y, ISINVERTEDEMBED, ISFLOORHEIGTH, DISTANCE_DYNAMIC, ISCOPYVIRTICAL, ISNOTDYNAMIC FROM BASE_DRAWING WHERE IMG_NAME = '{0}' AND DRAWING_VERSION = '{1}' {2}";

        /// <summary>
        /// 获取此GROUPNO 和 此DRAW_STYLE 下的所有图形
        /// </summary>
        public const string con_getdrawing_forgroup = "SELECT DRAWING_ID, DRAWING_VERSION, ISCURVER FROM BASE_DRAWING WHERE GROUP_NAME = '{0}' AND DRAW_STYLE = '{1}' AND ISCURVER = 'Y'";

        /// <summary>
        /// 取得此名称最后一个版本的信息
        /// </summary>
        public const string con_getdrawing_curinfo = "SELECT DRAWING_ID, DRAWING_VERSION, ISCURVER, OFFSET_HEIGHT, ROTATE, SCALE_X, SCALE_Y, ISINVERTEDEMBED, ISFLOORHEIGTH, DISTANCE_DYNAMIC, ISCOPYVIRTICAL, ISNOTDYNAMIC FROM BASE_DRAWING WHERE IMG_NAME = '{0}' AND ISCURVER = 'Y'";

        /// <summary>
        /// 根据输入的关键字查询表格要素
        /// </summary>
        public const string con_searchdrawing = "SELECT b.CATALOG_NO, b.ZH_CN CATALOG_NAME, a.CODE_POLICY, b.PRICEPOLICY_NO, c.ZH_CN PRICEPOLICY_NAME, b.CODE_PREFIX, b.D_SEARCHPOLICY_NO, b.D_SEARCHPOLICY_NAME, DRAWING_ID, DRAWING_VERSION, IMG_NAME from BASE_DRAWING a, BASE_CATALOG b, BASE_PRICEPOLICY c WHERE a.CATALOG_ID = b.CATALOG_ID AND b.PRICEPOLICY_NO = c.PRICEPOLICY_NO AND c.STATUS = '0' AND (b.ZH_CN LIKE '%{0}%' OR a.IMG_NAME LIKE '%{0}%') {1} AND a.ISCURVER = 'Y' AND a.STATUS = '0'";
        #endregion

        #region 产品
        /// <summary>
        /// 按产品目录获取产品数据
        /// </summary>
        public const string con_getproduct = @"SELECT * FROM (SELECT a.PRODUCT_ID, a.CATALOG_ID, d.CATALOG_NO, d.ZH_CN CATALOG_NAME, d.CODE_PREFIX, a.MATERIAL_NO, a.UNIT_NAME, CASE WHEN a.PRODUCT_MODEL IS NULL THEN b.MATERIAL_MODEL ELSE a.PRODUCT_MODEL END MATERIAL_MODEL, a.PROD_VOLUME, d.D_SEARCHPOLICY_NO, d.D_SEARCHPOLICY_NAME, POWER_STANDARD, POWER_UNIT_NAME, OUTPUT_STANDARD, VERSION, CASE WHEN PRODUCT_ALIAS IS NULL THEN b.ZH_CN ELSE PRODUCT_ALIAS END DEVICE_NAME, D_USESTATUS_NAME, ISNEEDCONFIG, ISMUSTCONFIG, b.D_TEXTURE_NO, b.D_TEXTURE_NAME, PRODUCT_MODEL, a.SUBJECTS_NO, c.COST_TEMPLATE_ITEM_ID, c.FI_ZH_CN, c.FI_EN_US, a.ORDER_BY FROM DSBASE_PRODUCT a, MM_MATERIALS b, COBASE_COST_TEMPLATE_ITEM c, BASE_CATALOG d WHERE a.MATERIAL_NO = b.MATERIAL_NO AND a.SUBJECTS_NO = c.SUBJECTS_NO AND d.CATALOG_ID = a.CATALOG_ID  AND a.ISCURVER = 'Y' AND a.ISAUDITED = 'Y' AND a.STATUS = '0') WHERE 1 = 1 {0} ORDER BY CATALOG_NO ASC, ORDER_BY DESC LIMIT 0, 50";

        /// <summary>
        /// 根据输入的关键字查询费用科目
        /// </summary>
        public const string con_getSubjects = "SELECT * FROM COBASE_COST_TEMPLATE_ITEM WHERE 1 = 1 {0} ORDER BY SUBJECTS_NO ASC";

        /// <summary>
        /// 保存表格要素信息
        /// </summary>
        public const string con_savedrawing = @"INSERT INTO BASE_DRAWING (DRAWING_ID, CATALOG_ID, DRAWING_VERSION, ISCURVER, FILE_CONTENT, STATUS, DRAW_STYLE, DRAW_TYPE, IMG_NAME, ISNEEDCODE, CODE_POLICY, ORDER_PRIORITY, CODE_POS, POS_OFFSET, GROUP_NAME, ROTATE, SCALE_X, SCALE_Y, ISINVERTEDEMBED, ISFLOORHEIGTH, DISTANCE_DYNAMIC, ISCOPYVIRTICAL, ISNOTDYNAMIC, DY_LENGTH, DY_WIDTH, DY_HEIGHT, DY_OFFSET, TITLE) VALUES (@DRAWING_ID, @CATALOG_ID, @DRAWING_VERSION, @ISCURVER, @FILE_CONTENT, @STATUS, @DRAW_STYLE, @DRAW_TYPE, @IMG_NAME, @ISNEEDCODE, @CODE_POLICY, @ORDER_PRIORITY, @CODE_POS, @POS_OFFSET, @GROUP_NAME, @ROTATE, @SCALE_X, @SCALE_Y, @ISINVERTEDEMBED, @ISFLOORHEIGTH, @DISTANCE_DYNAMIC, @ISCOPYVIRTICAL, @ISNOTDYNAMIC, @DY_LENGTH, @DY_WIDTH, @DY_HEIGHT, @DY_OFFSET, @TITLE)";

        /// <summary>
        /// 判断名称相同的图形里是否有发布版图形，有则取消
        /// </summary>
        public const string con_clearcurver_drawing = "UPDATE BASE_DRAWING SET ISCURVER = 'N' WHERE IMG_NAME = '{0}'";

        /// <summary>
        /// 判断相同同的图形里是否有发布版图形，有则取消
        /// </summary>
        public const string con_clearcurver_drawing1 = "UPDATE BASE_DRAWING SET ISCURVER = 'N' WHERE GROUP_NAME = '{0}' AND DRAW_STYLE = '{1}' AND DRAWING_VERSION != '{2}'";
        #endregion

        #region 暖通空调设备
        /// <summary>
        /// 取得所有暖通空调设备
        /// </summary>
        public const string con_gettempdevice = "SELECT * FROM BASE_TMPCFG WHERE STATUS = '0' ORDER BY ORDER_BY ASC";
        #endregion

        #region 材料
        /// <summary>
        /// 根据输入的关键字查询材料对应的产品
        /// </summary>
        public const string con_searchmaterial = "SELECT MATERIAL_ID, MATERIAL_NO, a.ZH_CN, a.EN_US, a.MATERIAL_MODEL, a.POWER, D_TEXTURE_NO, D_TEXTURE_NAME FROM MM_MATERIALS a, BASE_MAT_GROUP b WHERE a.STATUS = '0' AND a.GROUP_ID = b.MAT_GROUP_ID {0} ORDER BY ORDER_BY DESC LIMIT 0, 50";

        /// <summary>
        /// 查询材料为：包的分组
        /// </summary>
        public const string con_getcataloggroup = "SELECT CATALOG_GROUP_ID, CATALOG_ID, MAT_GROUP_ID, ZH_CN, EN_US FROM BASE_CATALOG_GROUP WHERE STATUS = '0'";

        /// <summary>
        /// 查询是动态块的图形组名称数据
        /// </summary>
        public const string con_getdymdata = "SELECT GROUP_NAME FROM BASE_DRAWING WHERE ISCURVER = 'Y' AND ISINVERTEDEMBED = 'Y' AND STATUS = '0'";
        #endregion

        #region 快速布置
        /// <summary>
        /// 根据产品ID查询产品使用的物料编码
        /// </summary>
        public const string con_getmaterialno_product = "SELECT PRODUCT_ID, MATERIAL_NO FROM DSBASE_PRODUCT WHERE PRODUCT_ID IN ({0})";

        /// <summary>
        /// 通过产品ID查询产品材料
        /// </summary>
        public const string con_getproductModelForProductID = "SELECT a.PRODUCT_ID, a.MATERIAL_NO, CASE WHEN a.PRODUCT_MODEL IS NULL THEN b.MATERIAL_MODEL ELSE a.PRODUCT_MODEL END MATERIAL_MODEL, a.PRODUCT_DESC, a.VERSION FROM DSBASE_PRODUCT a, MM_MATERIALS b WHERE a.MATERIAL_NO = b.MATERIAL_NO AND PRODUCT_ID = '{0}'";

        /// <summary>
        /// 取得物料最新数据
        /// </summary>
        public const string con_getmaterialinfo = "SELECT MATERIAL_ID, ZH_CN, MATERIAL_MODEL, TEXTURE, POWER, ORDER_BY FROM MM_MATERIALS WHERE MATERIAL_NO = '{0}' ORDER BY ORDER_BY DESC";

        /// <summary>
        /// 获取物料信息，不包括产品
        /// </summary>
        public const string con_getmaterial_sqlite = "SELECT a.MATERIAL_ID, a.MATERIAL_NO, a.MATERIAL_MODEL, a.ZH_CN, a.EN_US, null QTY, 0 TRANSFER_PRICE FROM MM_MATERIALS a WHERE a.STATUS = 0 AND (a.ZH_CN LIKE '%{0}%' OR a.EN_US LIKE '%{0}%') ";

        /// <summary>
        /// 物料表列表查询
        /// </summary>
        public const string con_getmaterillist_sqlite = "SELECT a.PRODUCT_MATERIALLIST_GROUP_ID, a.MATERIALLIST_GROUP_NO,b.PRODUCT_MATERIALLIST_ID, b.MATERIALLIST_NO, b.MATERIAL_ID, b.DEFAULT_QTY, c.MATERIAL_NO, c.ZH_CN, 0 TRANSFER_PRICE, c.FROZEN_STATUS, d.BILL_UNIT_NO, 1 QTY, c.FROZEN_STATUS FROM  DSBASE_PROD_MATLLIST_GROUP a, DSBASE_PRODUCT_MATERIALLIST b, MM_MATERIALS c, BASE_UNIT d  WHERE a.PRODUCT_MATERIALLIST_GROUP_ID = b.PRODUCT_MATERIALLIST_GROUP_ID AND b.MATERIAL_ID = c.MATERIAL_ID {0} AND c.UNIT_ID = d.UNIT_ID AND a.STATUS = '0' AND b.STATUS = '0' AND d.STATUS = '0' ORDER BY ZH_CN ASC LIMIT 0, 50";

        /// <summary>
        ///通过输入的物料编码取得默认方案下所有产品总功率
        /// </summary>
        public const string con_calcpower_default = "SELECT SUM(CAST(POWER AS DOUBLE)) TOTAL_POWER FROM MM_MATERIALS WHERE STATUS = '0' AND LENGTH(POWER) > 0 AND MATERIAL_ID IN (SELECT MATERIAL_ID FROM DSBASE_PRODUCT_CONFIGDATA_MAT WHERE STATUS = '0' AND ISSTANDARD = 'Y' AND PRODUCT_CONFIGDATA_ID IN (SELECT PRODUCT_CONFIGDATA_ID FROM DSBASE_PRODUCT_CONFIGDATA WHERE STATUS = '0' AND PRODUCT_ID IN(SELECT PRODUCT_ID FROM DSBASE_PRODUCT WHERE STATUS <= '5' AND ISCURVER = 'Y' AND ISAUDITED = 'Y' AND MATERIAL_NO IN({0}))))";

        /// <summary>
        /// 通过提示图框主键取得提示图块
        /// </summary>
        public const string con_gethintimg = "SELECT FILE_CONTENT FROM DSBASE_PRODUCT_HINTDRAWING WHERE MATERIAL_NO = '{0}' AND STATUS = '0'";

        /// <summary>
        /// 其他设备BOM
        /// </summary>
        public const string con_getotherdevicebom_local = "SELECT 1 LINE_NO, a.MATERIAL_ID, a.DEFAULT_QTY QTY, c.BILL_UNIT_NO, b.FROZEN_STATUS, b.ISVIRTUALNO, null MATERIAL_NO, null MATERIAL_NAME, null ATTR_GROUP_ID, null ATTR_GROUP_NO, null GROUP_ZH_CN, 0 TRANSFER_PRICE, null CONFIGDATA_STR, null MATERIAL_GROUP, null CONFIGDATANAME_STR, null D_PRODITEM_NO, null D_PRODITEM_NO, null ISNOTPRICE {1} FROM DSBASE_PRODUCT_CONFIGDATA_MAT a, MM_MATERIALS b, BASE_UNIT c WHERE a.PRODUCT_ID IN ({0}) AND a.STATUS <= 2 AND a.ISSTANDARD = 'Y' AND a.MATERIAL_ID = b.MATERIAL_ID AND b.UNIT_ID = c.UNIT_ID";

        /// <summary>
        /// 获取产品数据
        /// </summary>
        public const string con_getproduct_local = "SELECT a.PRODUCT_ID,a.MATERIAL_NO,CASE WHEN a.PRODUCT_MODEL IS NULL THEN c.MATERIAL_MODEL ELSE a.PRODUCT_MODEL END MATERIAL_MODEL,0 PRICE_SALES, 0 PRICE_INTERIOR,b.REMARK_ZH_CN MATERIAL_ADVANTAGE, a.STANDARD_DESC,  b.REMARK_EN_US Features, b.CONSISOF, b.TECHNICAL_PARAMS FROM DSBASE_PRODUCT a LEFT JOIN MM_MATERIALS c ON a.MATERIAL_NO = c.MATERIAL_NO LEFT JOIN MM_MATERIALS_REMARK b ON a.MATERIAL_NO = b.MATERIAL_NO WHERE a.PRODUCT_ID = '{0}'";

        /// <summary>
        /// 取得产品属性及属性值
        /// </summary>
        public const string con_getattrandvalue_local = "SELECT A.ATTR_ID, A.ZH_CN ATTR_ZH_CN, A.EN_US ATTR_EN_US, B.CHARACTER_VALUE_ID, B.ZH_CN VALUE_ZH_CN, B.EN_US VALUE_EN_US FROM DSBASE_PRODUCT_ATTR A, DSBASE_PRODUCT_CHARACTER_VALUE B  WHERE A.ATTR_ID = B.ATTR_ID AND A.PRODUCT_ID = '{0}' AND A.STATUS = '0' AND B.STATUS = '0'";

        /// <summary>
        /// 通过产品内码取得产品详细属性
        /// </summary>
        public const string con_getproduct_standardvalue = "SELECT c.ATTR_GROUP_ID, c.ZH_CN GROUP_NAME, ATTR_NAME, b.ZH_CN VALUE FROM (SELECT ATTR_GROUP_ID, ATTR_ID, ZH_CN ATTR_NAME FROM DSBASE_PRODUCT_ATTR WHERE PRODUCT_ID = '{0}' AND STATUS = '0') a, DSBASE_PRODUCT_CHARACTER_VALUE b, DSBASE_PRODUCT_ATTR_GROUP c WHERE a.ATTR_ID = b.ATTR_ID AND a.ATTR_GROUP_ID = c.ATTR_GROUP_ID AND c.STATUS = '0' AND b.STATUS = '0' AND b.ISSTANDARD = 'Y' ORDER BY c.ORDER_BY ASC, b.ORDER_BY asc";

        /// <summary>
        /// 根据ID取得材料
        /// </summary>
        public const string con_getmaterialforID = "SELECT a.MATERIAL_ID, a.MATERIAL_NO, a.ZH_CN, a.EN_US FROM MM_MATERIALS a WHERE a.MATERIAL_ID = '{0}'";

        /// <summary>
        /// 根据物料编码获取物料
        /// </summary>
        public const string con_materialinfo_local = "SELECT a.MATERIAL_ID, a.MATERIAL_NO, a.ZH_CN MATERIAL_NAME, a.FROZEN_STATUS, a.POWER, b.BILL_UNIT_NO, a.ISVIRTUALNO FROM MM_MATERIALS a, BASE_UNIT b WHERE a.UNIT_ID = b.UNIT_ID AND a.STATUS = '0' AND b.STATUS = '0' {0}";

        /// <summary>
        /// 根据ID取得科目编码
        /// </summary>
        public const string con_get_subjects_no = "SELECT COST_TEMPLATE_ID, SUBJECTS_NO, FI_ZH_CN FROM COBASE_COST_TEMPLATE_ITEM WHERE COST_TEMPLATE_ITEM_ID = '{0}'";

        /// <summary>
        /// 取得产品价格信息
        /// </summary>
        public const string con_getproduct_price_local = "SELECT * FROM DSBASE_PRODUCT_PRICE a WHERE a.PRODUCT_ID = '{0}' AND a.STATUS = '0'";
        #endregion

        #region 获取产品属性信息
        /// <summary>
        /// 根据产品ID查询出产品属性页面上所展示的信息
        /// </summary>
        public const string select_con_getproductattrs = @"SELECT a.*, CASE REF_PRODUCT_ID WHEN '' THEN NULL ELSE '0;0' END REF_PRICE FROM
	(SELECT C.PRODUCT_ID,
	       B.ATTR_GROUP_ID,
	       B.ATTR_GROUP_NO,
	       B.ZH_CN ATTR_GROUP_ZH_CN,
	       B.ORDER_BY ATTR_GROUP_ORDER_BY,
	       B.REMARK ATTR_GROUP_REMARK,
	       C.ATTR_ID,
	       C.ATTR_NO,
	       C.ZH_CN ATTR_ZH_CN,
	       C.EN_US ATTR_EN_US,
	       C.ISCALC,
	       C.D_VALUE_TYPE_NO,
	       C.ISMUST_INPUT,
	       C.ISREADONLY,
	       C.REMARK_POLICY,
	       C.REMARK_POLICY_EN,
	       C.TEXT_POLICY,
	       ifnull(C.MATERIALLIST_GROUP_ID, '') MATERIALLIST_GROUP_ID,
	       C.D_CTRLTYPE_NO,
	       ifnull(C.ISALLOWADD, '') ISALLOWADD,
	       ifnull((SELECT PRODUCT_ID
	          FROM DSBASE_PRODUCT
	         WHERE MATERIAL_NO = c.REF_MATERIAL_NO
	           AND ISCURVER = 'Y'
	           AND ISAUDITED = 'Y'
	           AND STATUS != '9'), '') REF_PRODUCT_ID,
	       C.ORDER_BY ATTR_ORDER_BY,
	       ifnull(C.REMARK, '') ATTR_REMARK,
	       ifnull(C.ISNEEDREMARK, '') ISNEEDREMARK,
	       ifnull(C.DEFAULT_ROWS, '') DEFAULT_ROWS,
	       ifnull(C.D_ATTRTYPE_NO, '') D_ATTRTYPE_NO,
	       ifnull(D.MATERIAL_ID, '') MATERIAL_ID,
	       ifnull(E.MATERIAL_NO, '') MATERIAL_NO,
	       ifnull(D.DEFAULT_QTY, '') DEFAULT_QTY,
	       ifnull(E.ZH_CN, '') MATERIAL_NAME,
	       ifnull(E.FROZEN_STATUS, '') FROZEN_STATUS,
	       ifnull(F.BILL_UNIT_NO, '') BILL_UNIT_NO 
	  FROM DSBASE_PRODUCT_ATTR_GROUP B
	  LEFT JOIN DSBASE_PRODUCT_ATTR C
	    ON B.ATTR_GROUP_ID = C.ATTR_GROUP_ID
	  LEFT JOIN DSBASE_PRODUCT_MATERIALLIST D
	    ON C.MATERIALLIST_GROUP_ID = D.PRODUCT_MATERIALLIST_GROUP_ID
	   AND D.ISSTANDARD = 'Y'
	   AND D.STATUS = '0'
	  LEFT JOIN MM_MATERIALS E
	    ON D.MATERIAL_ID = E.MATERIAL_ID
	   AND E.STATUS = '0'
	  LEFT JOIN BASE_UNIT F
	    ON E.UNIT_ID = F.UNIT_ID
	   AND F.STATUS = '0'
	 WHERE C.PRODUCT_ID = '{0}'
	   AND C.STATUS = '0'
	   AND B.STATUS = '0'
	 ORDER BY ATTR_GROUP_ORDER_BY ASC, ATTR_ORDER_BY ASC) a";
        /// <summary>
        /// 根据产品ID查询出产品属性页面上所展示的信息
        /// </summary>
        public const string select_con_getproductattrs_defaultvalue = @"SELECT a.*, CASE REF_PRODUCT_ID WHEN '' THEN NULL ELSE '0;0' END REF_PRICE FROM
	(SELECT C.PRODUCT_ID,
	       B.ATTR_GROUP_ID,
	       B.ATTR_GROUP_NO,
	       B.ZH_CN ATTR_GROUP_ZH_CN,
	       B.ORDER_BY ATTR_GROUP_ORDER_BY,
	       B.REMARK ATTR_GROUP_REMARK,
	       C.ATTR_ID,
	       C.ATTR_NO,
	       C.ZH_CN ATTR_ZH_CN,
	       C.ISCALC,
	       C.D_VALUE_TYPE_NO,
	       C.ISMUST_INPUT,
	       C.ISREADONLY,
	       C.REMARK_POLICY,
	       C.REMARK_POLICY_EN,
	       C.TEXT_POLICY, 
         G.CHARACTER_VALUE_ID,
         G.ZH_CN VALUE_TXT,
         G.UNIT_NAME,
	       ifnull(C.MATERIALLIST_GROUP_ID, '') MATERIALLIST_GROUP_ID,
	       C.D_CTRLTYPE_NO,
	       ifnull(C.ISALLOWADD, '') ISALLOWADD,
	       ifnull((SELECT PRODUCT_ID
	          FROM DSBASE_PRODUCT
	         WHERE MATERIAL_NO = c.REF_MATERIAL_NO
	           AND ISCURVER = 'Y'
	           AND ISAUDITED = 'Y'
	           AND STATUS != '9'), '') REF_PRODUCT_ID,
	       C.ORDER_BY ATTR_ORDER_BY,
	       ifnull(C.REMARK, '') ATTR_REMARK,
	       ifnull(C.ISNEEDREMARK, '') ISNEEDREMARK,
	       ifnull(C.DEFAULT_ROWS, '') DEFAULT_ROWS,
	       ifnull(C.D_ATTRTYPE_NO, '') D_ATTRTYPE_NO,
	       ifnull(D.MATERIAL_ID, '') MATERIAL_ID,
	       ifnull(E.MATERIAL_NO, '') MATERIAL_NO,
	       ifnull(D.DEFAULT_QTY, '') DEFAULT_QTY,
	       ifnull(E.ZH_CN, '') MATERIAL_NAME,
	       ifnull(E.FROZEN_STATUS, '') FROZEN_STATUS,
	       ifnull(F.BILL_UNIT_NO, '') BILL_UNIT_NO 
	  FROM DSBASE_PRODUCT_ATTR_GROUP B
	  LEFT JOIN DSBASE_PRODUCT_ATTR C
	    ON B.ATTR_GROUP_ID = C.ATTR_GROUP_ID
     LEFT JOIN DSBASE_PRODUCT_CHARACTER_VALUE G
       ON C.ATTR_ID = G.ATTR_ID AND G.ISSTANDARD = 'Y'
	  LEFT JOIN DSBASE_PRODUCT_MATERIALLIST D
	    ON C.MATERIALLIST_GROUP_ID = D.PRODUCT_MATERIALLIST_GROUP_ID
	   AND D.ISSTANDARD = 'Y'
	   AND D.STATUS = '0'
	  LEFT JOIN MM_MATERIALS E
	    ON D.MATERIAL_ID = E.MATERIAL_ID
	   AND E.STATUS = '0'
	  LEFT JOIN BASE_UNIT F
	    ON E.UNIT_ID = F.UNIT_ID
	   AND F.STATUS = '0'
	 WHERE C.PRODUCT_ID = '{0}'
	   AND C.STATUS = '0'
	   AND B.STATUS = '0'
	 ORDER BY ATTR_GROUP_ORDER_BY ASC, ATTR_ORDER_BY ASC) a";
        /// <summary>
        /// 根据产品属性页面上的属性查询出所有属性值
        /// </summary>
        public const string select_con_getproductattrsvalue = @"SELECT c.ATTR_ID,
	       d.CHARACTER_VALUE_ID,
	       d.ZH_CN              VALUE_ZH_CN,
	       d.EN_US              VALUE_EN_US,
	       d.UNIT_ID,
	       d.UNIT_NAME,
	       d.ISSTANDARD,
	       d.ORDER_BY           VALUE_ORDER_BY,
	       d.ADVANTAGE
	  FROM DSBASE_PRODUCT_ATTR c, DSBASE_PRODUCT_CHARACTER_VALUE d
	 WHERE c.ATTR_ID = d.ATTR_ID
	   AND c.PRODUCT_ID = '{0}'
	   AND c.STATUS = '0'
	   AND d.STATUS = '0'
	 ORDER BY d.ORDER_BY ASC";

        /// <summary>
        /// 查询产品属性关联配置
        /// </summary>
        public const string select_con_product_attr_ref = "SELECT B_ATTR_ID, E_ATTR_ID, D_CTRLTYPE_NO FROM DSBASE_PRODUCT_ATTR_REF WHERE PRODUCT_ID = '{0}' AND STATUS = '0'";
        #endregion

        #region 属性约束

        /// <summary>
        /// 查询设备约束
        /// </summary>
        public const string select_con_getconstaintgroup = "SELECT a.PRODUCT_ID,\t       a.PRODUCT_CONSTRAINT_GROUP_ID,\t       a.CONSTRAINT_GROUP_NO,\t       a.ZH_CN CONSTRAINT_GROUP_NAME\t  FROM DSBASE_PROD_CONSTR_GROUP a\t WHERE a.PRODUCT_ID = '{0}'\t   AND a.STATUS = '0'\t ORDER BY a.ORDER_BY ASC";
        /// <summary>
        /// 查询与约束组关联的当前属性信息
        /// </summary>
        public const string select_con_getconstaint = "SELECT a.PRODUCT_CONSTRAINT_ID, \t       a.PRODUCT_CONSTRAINT_GROUP_ID, \t       a.PRODUCT_CONSTRAINT_CONGROUP_ID, \t       a.ATTR_ID, \t       a.CHARACTER_VALUE_ID, \t       b.ZH_CN ATTR_VALUE_NAME \t  FROM DSBASE_PRODUCT_CONSTRAINT a \t  LEFT JOIN DSBASE_PRODUCT_CHARACTER_VALUE b \t    ON a.CHARACTER_VALUE_ID = b.CHARACTER_VALUE_ID \t   WHERE a.STATUS = 0 \t   AND b.STATUS = 0 \t   AND a.ATTR_ID = b.ATTR_ID \t   AND a.PRODUCT_CONSTRAINT_GROUP_ID IN \t       (SELECT a.PRODUCT_CONSTRAINT_GROUP_ID \t          FROM DSBASE_PROD_CONSTR_GROUP a \t         WHERE a.PRODUCT_ID = '{0}' \t           AND a.STATUS = '0') ";
        /// <summary>
        /// 查询约束组详细
        /// </summary>
        public const string select_con_getconstaintdetail = "SELECT a.PRODUCT_CONSTRAINT_DETAIL_ID, \t       a.PRODUCT_CONSTRAINT_GROUP_ID, \t       a.ATTR_ID, \t       a.CHARACTER_VALUE_ID, \t       b.ZH_CN ATTR_VALUE_NAME, \t       a.QTY, \t       a.ISREADONLY, \t       a.D_CONSTRAINT_TYPE_NO \t  FROM DSBASE_PROD_CONSTR_DETAIL a \t  LEFT JOIN DSBASE_PRODUCT_CHARACTER_VALUE b \t    ON a.CHARACTER_VALUE_ID = b.CHARACTER_VALUE_ID \t   WHERE a.ATTR_ID = b.ATTR_ID \t   AND a.STATUS = 0 \t   AND b.STATUS = 0 \t   AND a.PRODUCT_CONSTRAINT_GROUP_ID IN \t       (SELECT a.PRODUCT_CONSTRAINT_GROUP_ID \t          FROM DSBASE_PROD_CONSTR_GROUP a \t         WHERE a.PRODUCT_ID = '{0}' \t           AND a.STATUS = '0') \t ORDER BY a.ORDER_BY ASC ";
        #endregion

        #region 特性值
        /// <summary>
        /// 特性值计算
        /// </summary>
        public const string select_con_getcalclist = "SELECT a.PRODUCT_CALC_ID, a.PRODUCT_ID, a.ATTR_ID, a.FORMULA \t  FROM DSBASE_PRODUCT_CALC a \t  LEFT JOIN DSBASE_PRODUCT b \t    ON a.PRODUCT_ID = b.PRODUCT_ID \t WHERE a.STATUS = '0' \t   AND b.PRODUCT_ID = '{0}'";
        #endregion

        #region 参数化配置
        /// <summary>
        /// 取得参数化配置规则
        /// </summary>
        public const string select_con_getconfigdata = "SELECT B.PRODUCT_CONFIGDATA_ID, \t       B.PRODUCT_ID, \t       B.REMARK, \t       B.ATTR_ID_1,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER1) CHARACTER1,        B.ATTR_ID_2,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER2) CHARACTER2,        B.ATTR_ID_3,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER3) CHARACTER3,        B.ATTR_ID_4,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER4) CHARACTER4,        B.ATTR_ID_5,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER5) CHARACTER5,        B.ATTR_ID_6,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER6) CHARACTER6,        B.ATTR_ID_7,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER7) CHARACTER7,        B.ATTR_ID_8,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER8) CHARACTER8,        B.ATTR_ID_9,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER9) CHARACTER9,        B.ATTR_ID_10,        (SELECT VALUE.ZH_CN           FROM DSBASE_PRODUCT_CHARACTER_VALUE VALUE          WHERE VALUE.CHARACTER_VALUE_ID = B.CHARACTER10) CHARACTER10 \t  FROM DSBASE_PRODUCT A, DSBASE_PRODUCT_CONFIGDATA B \t WHERE a.PRODUCT_ID = '{0}' \t   AND a.PRODUCT_ID = b.PRODUCT_ID \t   AND b.STATUS = '0' ";
        /// <summary>
        /// 取得参数化配置规则BOM
        /// </summary>
        public const string select_con_getconfigmatlist = "SELECT B.PRODUCT_ID, \t       C.PRODUCT_CONFIGDATA_MAT_ID, \t       C.MATERIAL_ID, \t       C.PRODUCT_CONFIGDATA_ID, \t       CAST (C.DEFAULT_QTY AS VARCHAR) AS DEFAULT_QTY, \t       C.ISREADONLY, \t       C.ISSTANDARD, \t       C.ATTR_ID CFG_MAT_ATTR_ID, \t       C.D_PRODITEM_NO, \t       C.D_PRODITEM_NAME, \t       C.D_TARGET_NO, \t       C.D_TARGET_NAME, \t       C.MATERIAL_GROUP, \t       D.ISNEEDCONFIG, \t       C.PARENT_MATERIAL_NO, \t       ifnull(D.PRODUCT_ID, '') AS REF_PRODUCT_ID \t  FROM DSBASE_PRODUCT_CONFIGDATA B \t INNER JOIN DSBASE_PRODUCT_CONFIGDATA_MAT C \t    ON B.PRODUCT_CONFIGDATA_ID = C.PRODUCT_CONFIGDATA_ID \t  LEFT JOIN DSBASE_PRODUCT D \t    ON C.PRODUCT_ID = D.PRODUCT_ID \t   AND D.ISCURVER = 'Y' \t   AND D.ISAUDITED = 'Y' \t   AND D.STATUS = '0' \t WHERE B.PRODUCT_ID = '{0}' \t   AND B.STATUS = '0' \t   AND C.STATUS = '0' \t   AND C.MATERIAL_ID IS NOT NULL ";



        #endregion

        #region 选型案例
        /// <summary>
        /// Lists the active case groups for the product id given in {0}. Each row carries the group
        /// id, name, remark and ISBIGCUSTOMER flag. Only groups with STATUS '0' are returned. There
        /// is no ORDER BY, so group order is whatever SQLite yields. PRODUCT_CASE_GROUP_ID is the
        /// key that the case rows from the next query point back to through the join it uses. It is
        /// the only placeholder. An unknown product id simply yields no rows.
        /// </summary>
        public const string select_con_getproduct_case_group = "SELECT PRODUCT_CASE_GROUP_ID, PRODUCT_ID, CASE_NAME, CASE_REMARK,ISBIGCUSTOMER FROM DSBASE_PRODUCT_CASE_GROUP WHERE PRODUCT_ID = '{0}' AND STATUS = '0'";
        /// <summary>
        /// Returns the individual case entries for the product in {0}. Each entry pairs an
        /// attribute with a character value, a quantity and an ISNOTENABLED flag. Entries are found
        /// by joining each case row to its group on PRODUCT_CASE_GROUP_ID and keeping groups owned
        /// by that product. ISBIGCUSTOMER is copied from the group onto every entry, so a row can
        /// be read without looking up its group. Unlike the group query, no STATUS condition is
        /// applied to either table. Rows are sorted by the case ORDER_BY across all groups, not by
        /// group first. The \t sequences are tab characters, which SQLite treats as whitespace.
        /// </summary>
        public const string select_con_getproduct_case = "SELECT A.PRODUCT_CASE_ID, \t\t       B.ISBIGCUSTOMER, \t\t       A.PRODUCT_CASE_GROUP_ID, \t\t       A.ATTR_ID, \t\t       A.CHARACTER_VALUE_ID, \t\t       A.ISNOTENABLED, \t\t       A.QTY, A.ORDER_BY \t\t  FROM DSBASE_PRODUCT_CASE A, DSBASE_PRODUCT_CASE_GROUP B \t\t WHERE A.PRODUCT_CASE_GROUP_ID = B.PRODUCT_CASE_GROUP_ID \t\t   AND B.PRODUCT_ID = '{0}' ORDER BY A.ORDER_BY ASC ";
        #endregion
    }
}
