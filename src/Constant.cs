
namespace CyreTro
{
    /// <summary>
    /// Shared layer names, group names and settings. Const members are copied into calling
    /// assemblies at compile time, so changing one means rebuilding every assembly that uses it.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// CAD软件版本
        /// </summary>
        public const string con_version = "2.32";
        /// <summary>
        /// 影像数据库连接
        /// </summary>
        public const string con_dbkey = "CHANGEME_DB_KEY";
        public const string con_key = "CHANGEME";
        /// <summary>
        /// A bare file name with no directory part.
        /// </summary>
        public const string con_inifileName = "config.ini";
        //----------------------
        /// <summary>
        /// 默认图层
        /// </summary>
        public const string CON_DEFAULT_LAYER = "默认图层";
        /// <summary>
        /// 已选配图层
        /// </summary>
        public const string CON_CONFIG_LAYER = "已选配图层";
        /// <summary>
        /// 未选配图层
        /// </summary>
        public const string CON_NOTCONFIG_LAYER = "未选配图层";
        public const string CON_RESERVE_LAYER = "预留图层";
        public const string CON_CUSTOMER_LAYER = "客户自备图层";
        public const string CON_UNDEFINED_LAYER = "待定义图层";
        public const string CON_BASE_LAYER = "基础图层";
        public const string CON_CODE_LAYER = "工艺编号图层";
        public const string CON_OPTION_LAYER = "可选设备图层";
        //--------------
        /// <summary>
        /// 孔洞图层,不计入设备个数
        /// </summary>
        public const string CON_HOLE_LAYER = "hole";
        /// <summary>
        /// 厂商图层,不计入设备个数
        /// </summary>
        public const string CON_SOLTAREL_LAYER = "soltarel";
        /// <summary>
        /// 买家图层,不计入设备个数
        /// </summary>
        public const string CON_BUYER_LAYER = "buyer";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_EXIST_LAYER = "exist";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_FUTURE_LAYER = "future";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_HOUSE_LAYER = "house";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_DOOR_LAYER = "Door";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_CENTER_LAYER = "center";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_ZYM_LAYER = "ZYM";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_DYM_LAYER = "DYM";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_TEXT_LAYER = "text";
        /// <summary>
        /// 不计入设备个数
        /// </summary>
        public const string CON_INTERFACE_LAYER = "interface";
        /// <summary>
        /// 不计入统计个数
        /// </summary>
        public const string CON_REPAIR_LAYER = "repair";
        /// <summary>
        /// 不计入统计个数
        /// </summary>
        public const string CON_CONNECT_LAYER = "connect";
        /// <summary>
        /// 不计入统计个数
        /// </summary>
        public const string CON_DIM_LAYER = "DIM";
        /// <summary>
        /// 不计入统计个数
        /// </summary>
        public const string CON_PL_LAYER = "PL";
        /// <summary>
        /// 不计入统计个数
        /// </summary>
        public const string CON_AP_LAYER = "AP";
        /// <summary>
        /// 轴线，不计入设备个数
        /// </summary>
        public const string CON_AXIS_LAYER = "轴网_轴线";
        /// <summary>
        /// 轴号，不计入设备个数
        /// </summary>
        public const string CON_AXISTAG_LAYER = "轴网_标注";
        //--------------
        /// <summary>
        /// 菜单组名称
        /// </summary>
        public static string con_menugroup_name;
        public static string con_menu_name;
        /// <summary>
        /// 菜单ID
        /// </summary>
        public static string con_menu_id;
        public const string con_qttools = "SimpleTool_V2.VLX";
        /// <summary>
        /// Kept as strings, not numbers, so checks against them must use string equality. 200 is
        /// the HTTP success status.
        /// </summary>
        public const string con_netok = "200";
        public const string con_nettimeout = "119";
        /// <summary>
        /// 一台设备顶部中间位置蓝方框的组名
        /// </summary>
        public const string con_cang_groupname = "cang";
        /// <summary>
        /// 一台设备顶部积料框的组名
        /// </summary>
        public const string con_cangdou_groupname = "cangdou";
        /// <summary>
        /// 一排对开设备顶部中间位置蓝方框的组名
        /// </summary>
        public const string con_fcang_groupname = "Fcang";
        /// <summary>
        /// 一排对开设备顶部积料框的组名
        /// </summary>
        public const string con_fcangdou_groupname = "Fcangdou";
        /// <summary>
        /// 源点一排对开设备顶部积料框的组名
        /// </summary>

        public const string con_yuanfcangdou_groupname = "YuanFcangdou";
        /// <summary>
        /// 软件启动的根目录，现用于存放cad中间文件
        /// </summary>
        public static string con_cadrootpath
        {
            // Rebuilt on every read rather than cached, so it always follows the current result of
            // GetDllPath.
            get
            {
                // The result ends with a separator, so callers can append a file name directly.
                return Utilities.GetDllPath() + "cadtmp" + System.IO.Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Runs once, before the first use of any static member of Constant. These three are static
        /// fields rather than const, so other code can overwrite the values set here.
        /// </summary>
        static Constant()
        {
            con_menugroup_name = "MyMenuGroup";
            con_menu_name = "SPCAD";
            con_menu_id = "ID_MyMenu";
        }
    }
}
