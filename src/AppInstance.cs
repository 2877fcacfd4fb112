/*
 * Holds process-wide static state for a desktop client: the logged-in user's session (ids,
 * permission and role strings, token, cookies, language), one shared local SQLite handler, and
 * service settings read from a Config.ini file. Each server, path and flag property opens the INI
 * file again on every read and falls back to a built-in default when a key is absent. The HTTP
 * endpoint fields at the end are static initializers, so they are concatenated from those
 * properties once, when the class is first initialized. After that they keep the values read at
 * that moment, and later INI edits reach only the properties. The SingleLogin setting switches the
 * login server, the data-interface path, the data-query host and the login style together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CZStudio.CommonLibrary.GeneralLibrary.Text;
using CyreTro.DB;


namespace CyreTro
{
    /// <summary>
    /// 全局实例类
    /// </summary>
    public class AppInstance
    {
        #region 公共实例

        /// <summary>
        /// 本地数据库操作对象
        /// </summary>
        public static DBHandler_Sqlite localdb = new DBHandler_Sqlite();

        /// <summary>
        /// 登录用户ID
        /// </summary>
        public static string Login_UserID = string.Empty;

        /// <summary>
        /// 登录用户编码
        /// || 根据不同的系统代表不同的东西
        /// </summary>
        public static string Login_UserNo = string.Empty;

        /// <summary>
        /// 登录用户名称
        /// || 根据不同的系统代表不同的东西
        /// </summary>
        public static string Login_UserName = string.Empty;

        /// <summary>
        /// 登录用户密码
        /// || 根据不同的系统代表不同的东西
        /// </summary>
        public static string Login_Password = string.Empty;

        /// <summary>
        /// 功能代码
        /// </summary>
        public static string Function_Code = string.Empty;

        /// <summary>
        /// 角色
        /// </summary>
        public static string Roles = string.Empty;

        /// <summary>
        /// 是否已登录
        /// </summary>
        public static bool IsLogin = false;

        /// <summary>
        /// 登录用户部门ID
        /// </summary>
        public static string Login_Dept_ID = string.Empty;

        /// <summary>
        /// 登录用户部门名称
        /// </summary>
        public static string Login_Dept_Name = string.Empty; 
        
        /// <summary>
        /// 令牌编码
        /// </summary>
        public static string TokenCode = string.Empty;

        /// <summary>
        /// 系统标识码
        /// </summary>
        public static string SysSignNo = string.Empty;

        /// <summary>
        /// 登录用户部门ID
        /// </summary>
        public static string DEPT_ID = string.Empty;

        /// <summary>
        /// 流程模板编号
        /// </summary>
        public static string TEMPLATE_NO = string.Empty;

        /// <summary>
        /// 登录方式
        /// </summary>
        public static emLoginMode Login_Mode = emLoginMode.Local;

        /// <summary>
        /// Cookie容器
        /// </summary>
        public static CookieContainer Cookie = null;

        /// <summary>
        /// 语言环境配置
        /// </summary>
        public static emLanguage Language = emLanguage.ZH_CN;

        /// <summary>
        /// 是否退出
        /// </summary>
        public static bool IsExit = false;

        /// <summary>
        /// 功能ID集
        /// </summary>
        public static List<string> FunNOs = new List<string>();

        /// <summary>
        /// 目录集
        /// </summary>
        public static List<string> Catalogs = new List<string>();

        /// <summary>
        /// 屏幕锁定
        /// </summary>
        public static bool IsLock = false;

        /// <summary>
        /// 是否允许自动插入编码
        /// </summary>
        public static bool IsAllowInsertAutoCode = true;

        /// <summary>
        /// 默认服务器
        /// </summary>
        private static string DefaultServer = "fpds.soltarel.example";

        /// <summary>
        /// 默认数据接口服务器
        /// </summary>
        private static string DefaultSoapServer = "fpds.soltarel.example:9521";

        /// <summary>
        /// 是否已打开数据库连接
        /// </summary>
        /// <returns></returns>
        public static bool OpenDatabase()
        {
            // Connects only when the shared handler is not already connected, so repeated calls
            // reuse one connection.
            if (!CyreTro.AppInstance.localdb.IsConnected)
            {
                // A failed open is reported as false rather than thrown, so callers must check the
                // result before using localdb.
                if (!CyreTro.AppInstance.localdb.OpenDataBase())
                {
                    return false;
                }
            }
            // Reached both when the connection already existed and when it was just opened.
            return true;
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public static void CloseDatabase()
        {
            // The IsConnected guard makes a second call, or a call before any open, do nothing.
            if (CyreTro.AppInstance.localdb.IsConnected)
            {
                CyreTro.AppInstance.localdb.CloseDatabase();
            }
        }

        /// <summary>
        /// 是否是英文环境,适用于以后界面的提示信息国际化
        /// </summary>
        public static bool IsEnglish
        {
            get
            {
                // Every other language value, including the ZH_CN default, yields false.
                if (Language == emLanguage.EN_US) return true;
                return false;
            }
        }

        /// <summary>
        /// 是否有权限
        /// </summary>
        /// <param name="code">功能代码</param>
        /// <returns></returns>
        public static bool IsHavePermission(string code)
        {
            // With no function codes loaded, for example before a login fills Function_Code, every
            // permission check returns false.
            if (Function_Code == null || Function_Code.Length == 0)
            {
                return false;
            }
            else
            {
                // This is a substring search over the whole code string, not a match against
                // separate items. For example, with Function_Code "A01,A02", the code "A0" also
                // returns true, and an empty code returns true because IndexOf of an empty string
                // is 0.
                if (Function_Code.IndexOf(code) > -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否有角色
        /// </summary>
        /// <param name="no">角色编码</param>
        /// <returns></returns>
        public static bool IsHaveRole(string no)
        {
            // A null or empty Roles string means no role is held.
            if (string.IsNullOrEmpty(Roles)) return false;

            // Like the permission check, this matches any substring of Roles, so the format of the
            // role string decides what counts as a match.
            return Roles.Contains(no);
        }

        /// <summary>
        /// 当前服务器
        /// </summary>
        public static string LoginServer
        {
            get
            {
                // A new INIFile is built on every read, so the property reflects the file's
                // current contents rather than a cached value.
                INIFile IniFile = new INIFile(AppInstance.GetConfigPath());

                // In single-login mode the dedicated LoginServer key is read; otherwise login goes
                // to whatever AppServer names. Both fall back to DefaultServer, which is declared
                // before the URL fields and so is already set when those initializers call this
                // property.
                if (AppInstance.IsSingleLogin)
                {
                    return IniFile.ReadString(@"Service", "LoginServer", DefaultServer);
                }
                else
                {
                    return IniFile.ReadString(@"Service", "AppServer", DefaultServer);
                }
            }
        }

        /// <summary>
        /// 当前服务器
        /// </summary>
        public static string AppServer
        {
            get
            {
                INIFile IniFile = new INIFile(GetConfigPath());
                // Unlike LoginServer, this ignores SingleLogin and always reads the AppServer key.
                return IniFile.ReadString(@"Service", "AppServer", DefaultServer);
            }
        }

        /// <summary>
        /// 数据接口服务器
        /// </summary>
        private static string SoapServer
        {
            get
            {
                INIFile IniFile = new INIFile(GetConfigPath());
                // This is read only by DBQueryUrl, and only when SingleLogin is off; unlike
                // DefaultServer, its default carries a port.
                return IniFile.ReadString(@"Service", "SoapServer", DefaultSoapServer);
            }
        }
        /// <summary>  
        /// 数据接口服务WEB路径
        /// </summary>
        public static string SoapWebName
        {
            get
            {
                // In single-login mode data queries use the configurable admin web path, matching
                // the AppServer host that DBQueryUrl picks in that mode. Otherwise a fixed path is
                // returned that no INI key can change.
                if (IsSingleLogin)
                {
                    return AppInstance.AdminWebName;
                }
                else
                {
                    return "/soltarel-fpds-soap";
                }
            }
        }

        /// <summary> 
        /// 是否单服务器登录
        /// </summary>
        public static bool  IsSingleLogin
        {
            get
            {
                INIFile IniFile = new INIFile(GetConfigPath());
                // A missing SingleLogin key means false, that is, separate login and
                // data-interface settings are used.
                return IniFile.ReadBool(@"Service", "SingleLogin", false);
            }
        }

        /// <summary>
        /// 登录方式
        /// </summary>
        public static string LoginStyle
        {
            get
            {
                // Both fragments begin with '&', so they are meant to be appended to a query
                // string that already has at least one parameter.
                if(AppInstance.IsSingleLogin)
                {
                    return "&login_style=05&sys_sign_no=SOLTAREL-FPDS";
                }
                else
                {
                    return "&login_style=fpds-fscad";
                }
            }
        }

        /// <summary>
        /// 是否调试版
        /// </summary>
        public static bool IsDebug
        {
            get
            {
                INIFile IniFile = new INIFile(GetConfigPath());
                // The default is true, so a Config.ini without an IsDebug entry counts as a debug
                // build.
                return IniFile.ReadBool(@"Service", "IsDebug", true);
            }
        }

        /// <summary>
        /// 获取配置文件目录
        /// </summary>
        /// <returns></returns>
        public static string GetConfigPath()
        {
            // This is plain concatenation, so the returned directory must end with a separator for
            // the result to name a file inside it. Every INI-backed property in this class builds
            // its path here.
            return Utilities.GetDllPath() + @"Config.ini";
        }

        /// <summary>
        /// 管理端服务器
        /// </summary>
        public static string AdminWebName
        {
            get
            {
                INIFile IniFile = new INIFile(GetConfigPath());
                // This default equals LoginWebName's default, so without either key, login calls
                // and admin calls share one web path.
                return IniFile.ReadString(@"Service", "AdminWebName", @"/soltarel-fpds-admin");

            }
        }

        /// <summary>
        /// 登录服务WEB路径
        /// </summary>
        public static string LoginWebName
        {
            get
            {
                INIFile IniFile = new INIFile(GetConfigPath());
                // LoginUrl combines this path with LoginServer, so in single-login mode both the
                // host and the path of the login endpoint can differ from the other endpoints.
                return IniFile.ReadString(@"Service", "LoginWebName", @"/soltarel-fpds-admin");

            }
        }
        #endregion

        #region HTTP请求地址

        /// <summary>
        /// 数据库查询
        /// </summary>
        public static string DBQueryUrl = "http://" + (IsSingleLogin ? AppInstance.AppServer :AppInstance.SoapServer) + AppInstance.SoapWebName + @"/db/v1/execute";

        /// <summary>
        /// 登录URL
        /// </summary>
        public static string LoginUrl = "http://" + AppInstance.LoginServer + AppInstance.LoginWebName + @"/v1/login";

        /// <summary>
        /// 项目机遇URL
        /// </summary>
        public static string OpportunityUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/apolegamy/v1/getprojectopportunity";

        /// <summary>
        /// 上传文件URL
        /// </summary>
        public static string UploadUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/pid/v1/index";

        /// <summary>
        /// 同步特殊配置信息
        /// </summary>
        public static string SpecialCfgUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/apolegamy/v1/modifyspecialconfig";

        /// <summary>
        /// 单条配置获取
        /// </summary>
        public static string ConfigDataUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/apolegamy/v1/getconfigdata";

        /// <summary>
        /// 简易配置接口
        /// </summary>
        public static string SimpleConfigDataUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/apolegamy/v1/getsimpleconfigdata";

        /// <summary>
        /// 获取配置方式三数据
        /// </summary>
        public static string PriceDataUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/apolegamy/v1/obtainLocalMaterialPrice";

        /// <summary>
        /// 获取配置方式三数据
        /// </summary>
        public static string PriceDataUrl2 = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/apolegamy/v1/queryexppricelist";

        /// <summary>
        /// 文件上传URL
        /// </summary>
        public static string UploadFileUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/file/v1/uploadFile";

        /// <summary>
        /// 动态查询URL
        /// </summary>
        public static string SearchDataUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/tablemodel/v1/getlistmetadata";

        /// <summary>
        /// 保存文件详细信息
        /// </summary>
        public static string SaveDetailFileInfoUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/refineNotLogin/v1/saveZipFileMatIds";

        /// <summary>
        /// 保存cad服务器传递的图片
        /// </summary>
        public static string SaveImgUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/cad/v1/drawing/uploaddrawing";

        /// <summary>
        /// 保存数据URL
        /// </summary>
        public static string SaveDataUrl = "http://" + AppInstance.AppServer + AppInstance.AdminWebName + @"/tablemodel/v1/savedatas";
        #endregion
    }
}
