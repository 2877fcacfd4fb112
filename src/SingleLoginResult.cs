using System.Collections.Generic;

namespace CyreTro
{
    public class SingleLoginResult: WebResult
    {
        /// <summary>
        /// 业务数据。
        /// </summary>
        public SingleEntity entity { get; set; }
    }
    /// <summary>
    /// Body of a sign-on answer. Property names are lower-case and underscored to match the field
    /// names in the answer, so renaming one stops that field from being filled. Any list or object
    /// the answer omits stays null, so check before use.
    /// </summary>
    public class SingleEntity
    {
        /// <summary>
        /// 子系统登录返回标识。
        /// </summary>
        public string auth_soltarel_tl { get; set; }

        /// <summary>
        /// 子系统登录系统凭证。
        /// </summary>
        public string sys_sign_no { get; set; }

        /// <summary>
        /// 账号信息。
        /// </summary>
        public SingleUser user { get; set; }

        /// <summary>
        /// 账号角色列表。
        /// </summary>
        public List<SingleRoleList> roleList { get; set; }

        /// <summary>
        /// 菜单功能列表。
        /// </summary>
        public List<SingleMenuFunctionListCode> menuFunctionListCode { get; set; }

        /// <summary>
        /// 账号对应的默认部门。
        /// </summary>
        public SingleUserDefaultDepts userDefaultDepts { get; set; }
    }
    /// <summary>
    /// Account part of the answer. auth_soltarel_tl and sys_sign_no repeat the names on
    /// SingleEntity, so both levels can carry them.
    /// </summary>
    public class SingleUser
    {
        /// <summary>
        /// 标识登录成功的字符串（Default User ）。
        /// </summary>
        public string auth_soltarel_tl { get; set; }

        /// <summary>
        /// 子系统登录系统凭证。
        /// </summary>
        public string sys_sign_no { get; set; }

        /// <summary>
        /// 账号唯一标识。
        /// </summary>
        public string user_id { get; set; }

        /// <summary>
        /// 账号编码。
        /// </summary>
        public string user_no { get; set; }

        /// <summary>
        /// 账号名称。
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// 账号密码。
        /// </summary>
        public string password { get; set; }

    }
    /// <summary>
    /// Shared by the sign-on and legacy answers; zh_cn holds the display name.
    /// </summary>
    public class SingleRoleList
    {
        /// <summary>
        /// 角色编码。
        /// </summary>
        public string role_no { get; set; }

        /// <summary>
        /// 角色名称。
        /// </summary>
        public string zh_cn { get; set; }
    }
    /// <summary>
    /// One menu function the account may use. function_id and function_no are kept separately, so
    /// do not assume one can stand for the other.
    /// </summary>
    public class SingleMenuFunctionListCode
    {
        /// <summary>
        /// 模块功能ID。
        /// </summary>
        public string function_id { get; set; }

        /// <summary>
        /// 模块功能编码。
        /// </summary>
        public string function_no { get; set; }

        /// <summary>
        /// 模块功能名称。
        /// </summary>
        public string zh_cn { get; set; }

        /// <summary>
        /// 功能类型编码。
        /// </summary>
        public string d_functiontype_no { get; set; }

        /// <summary>
        /// 功能类型。
        /// </summary>
        public string d_functiontype_name { get; set; }
    }
    /// <summary>
    /// Single default department, not a list, despite the plural name.
    /// </summary>
    public class SingleUserDefaultDepts {
        /// <summary>
        /// 部门ID。
        /// </summary>
        public string dept_id { get; set; }

        /// <summary>
        /// 部门编码。
        /// </summary>
        public string dept_no { get; set; }

        /// <summary>
        /// 部门名称。
        /// </summary>
        public string dept_name { get; set; }
    }

    /// <summary>
    /// Older, simpler login answer. Unlike SingleLoginResult it declares status and message itself
    /// instead of inheriting them, and its entity has a different shape.
    /// </summary>
    public class LoginResult
    {
        /// <summary>
        /// Web 传输数据的返回状态码（success、fail）。
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Web 传输数据的返回信息（成功、失败、异常的相应信息）。
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 业务数据。
        /// </summary>
        public entity entity { get; set; }
    }

    /// <summary>
    /// 业务数据。
    /// </summary>
    public class menuFunctionListCode
    {
        /// <summary>
        /// 模块功能编码。
        /// </summary>
        public string function_no { get; set; }

        /// <summary>
        /// 模块功能名称。
        /// </summary>
        public string zh_cn { get; set; }

    }

    /// <summary>
    /// Legacy login answer body. Its role list reuses SingleRoleList, so a change to that class
    /// changes both login shapes; its menu list uses the smaller menuFunctionListCode with only
    /// number and Chinese name.
    /// </summary>
    public class entity
    {
        /// <summary>
        /// 账号唯一标识
        /// </summary>
        public string user_id { get; set; }

        /// <summary>
        /// 账号编码。
        /// </summary>
        public string user_no { get; set; }

        /// <summary>
        /// 账号名称。
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// 所属部门ID。
        /// </summary>
        public string owner_dept_id { get; set; }

        /// <summary>
        /// 账号密码。
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// 账号角色列表。
        /// </summary>
        public List<SingleRoleList> roleList { get; set; }

        /// <summary>
        /// 菜单功能列表。
        /// </summary>
        public List<menuFunctionListCode> menuFunctionListCode { get; set; }
    }
}
