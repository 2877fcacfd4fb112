/*
 * Authenticates the user held in AppInstance, either against the local SQLite table BASE_USERS or
 * against AppInstance.LoginUrl, and on success fills AppInstance with user ID, name, function
 * codes and roles. A remote login posts the machine's MAC list and the MD5 password, then SyncUser
 * writes the result into BASE_USERS so that a later offline login can match it. A local login
 * succeeds only when the stored password matches and the DES-encrypted LOGIN_INFO column names at
 * least one current MAC. The public methods return false and fill the ref errCode/errMsg pair
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

using CZStudio.CommonLibrary.GeneralLibrary;
using CZStudio.CommonLibrary.GeneralLibrary.Net;
using CZStudio.CommonLibrary.GeneralLibrary.Security;
using CZStudio.CommonLibrary.GeneralLibrary.Serializer;

namespace CyreTro
{
    /// <summary>
    /// Holds only static members; every value it reads or writes besides its parameters lives in
    /// AppInstance, so Login_UserNo and Login_Password must be set before either login method is
    /// called.
    /// </summary>
    public class Login
    {
        /// <summary>
        /// Offline login. It checks in this order: the user row exists, the password matches
        /// (con_login), MACs can be read, the LOGIN_INFO column exists, and the stored MACs match.
        /// The first failing check sets errCode and errMsg. errCode "1" means the caller must fall
        /// back to LoginForRemote.
        /// </summary>
        public static bool LoginForLocal(ref string errCode, ref string errMsg)
        {
            bool b_Result = true;
            string str_SQL = "";

            try
            {
                // The user number goes through SqlText before being spliced into the WHERE text,
                // so a value such as O'Neil becomes O''Neil.
                if (!AppInstance.localdb.DataIsExists("base_users", "USER_NO = '" + SqlText(AppInstance.Login_UserNo) + "'"))
                {
                    errMsg = "该用户不存在，需要先进行一次联网登录认证！";
                    errCode = "1";
                    b_Result = false;
                }
                else
                {
                    // The stored password is the uppercase 32-character MD5 hex, DES-encrypted
                    // with the same key. SyncUser builds it the same way, so both places must
                    // change together or no local login will match.
                    string str_Password = MD5Helper.MD5EncryptStringFor32(AppInstance.Login_Password).ToUpper();
                    str_Password = NetDESHelper.ToDESEncrypt(str_Password, "CHANGEME");
                    errMsg = string.Empty;

                    str_SQL = DB.SqlHelper.con_login;
                    str_SQL = string.Format(str_SQL, SqlText(AppInstance.Login_UserNo), str_Password);
                    DataSet oDSRes = null;

                    if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL, ref oDSRes))
                    {
                        errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                        errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                        b_Result = false;
                    }
                    else if (oDSRes == null || oDSRes.Tables.Count == 0 || oDSRes.Tables[0].Rows.Count == 0)
                    {
                        str_SQL = DB.SqlHelper.con_dellocaluser;
                        str_SQL = string.Format(str_SQL, SqlText(AppInstance.Login_UserNo));
                        AppInstance.localdb.dbobj.ExecuteSQL(str_SQL);

                        errMsg = "本地认证失败，需要进行联网登录认证！";
                        errCode = "1";
                        b_Result = false;
                    }
                    else
                    {
                        // MACs are read here because CheckLoginInfo needs them. An empty list
                        // gives errCode "1000", not "1", so the caller can tell a machine problem
                        // from a failed credential check.
                        List<string> lstMAC = Utilities.GetMacByNetworkInterface();

                        if (lstMAC == null || lstMAC.Count == 0)
                        {
                            errMsg = "系统故障，请联系管理员！";
                            errCode = "1000";
                            b_Result = false;
                        }
                        else
                        {
                            // con_field_exists is formatted with table and column and returns a
                            // CNT column. A CNT of "0" means the column is missing.
                            str_SQL = DB.SqlHelper.con_field_exists;
                            str_SQL = string.Format(str_SQL, "BASE_USERS", "LOGIN_INFO");
                            DataSet oDSChk = null;

                            if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL, ref oDSChk))
                            {
                                errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                                errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                                b_Result = false;
                            }
                            else if (oDSChk.Tables[0].Rows[0]["CNT"].ToString().Equals("0"))
                            {
                                // The database has no LOGIN_INFO column yet, so no stored row can
                                // carry a MAC list. The column is added, con_delusers is run with
                                // no arguments, and the login is refused with code "1" so the next
                                // attempt goes online and SyncUser writes a fresh row.
                                str_SQL = DB.SqlHelper.con_field_add;
                                str_SQL = string.Format(str_SQL, "BASE_USERS", "LOGIN_INFO", "VARCHAR(255)");

                                if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                                {
                                    errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                                    errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                                    b_Result = false;
                                }
                                else
                                {
                                    str_SQL = DB.SqlHelper.con_delusers;

                                    if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                                    {
                                        errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                                        errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                                        b_Result = false;
                                    }
                                    else
                                    {
                                        errMsg = "本地认证失败，需要进行联网登录认证！";
                                        errCode = "1";
                                        b_Result = false;
                                    }
                                }
                            }
                            else if (!CheckLoginInfo(AppInstance.localdb, lstMAC))
                            {
                                str_SQL = DB.SqlHelper.con_dellocaluser;
                                str_SQL = string.Format(str_SQL, SqlText(AppInstance.Login_UserNo));

                                if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                                {
                                    errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                                    errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                                    b_Result = false;
                                }
                                else
                                {
                                    errMsg = "本地认证失败，需要进行联网登录认证！";
                                    errCode = "1";
                                    b_Result = false;
                                }
                            }
                            else
                            {
                                // Every check passed. Profile fields are copied from the con_login
                                // row. Nullable columns are guarded so a DBNull leaves the earlier
                                // AppInstance value in place instead of writing an empty string.
                                AppInstance.IsLogin = true;

                                if (oDSRes.Tables[0].Rows[0]["FUNCTION_CODE"] != DBNull.Value)
                                {
                                    AppInstance.Function_Code = oDSRes.Tables[0].Rows[0]["FUNCTION_CODE"].ToString();
                                }

                                if (oDSRes.Tables[0].Rows[0]["ROLE_NO"] != DBNull.Value)
                                {
                                    AppInstance.Roles = oDSRes.Tables[0].Rows[0]["ROLE_NO"].ToString();
                                }

                                if (oDSRes.Tables[0].Rows[0]["DEPT_ID"] != DBNull.Value)
                                {
                                    AppInstance.Login_Dept_ID = oDSRes.Tables[0].Rows[0]["DEPT_ID"].ToString();
                                    // DEPT_NAME is read only when DEPT_ID is present, and it is
                                    // not checked itself. DBNull.ToString() yields an empty
                                    // string, so a missing name becomes "".
                                    AppInstance.Login_Dept_Name = oDSRes.Tables[0].Rows[0]["DEPT_NAME"].ToString();
                                }

                                // USER_ID and USER_NAME are read unconditionally; a DBNull here
                                // also ends up as "".
                                AppInstance.Login_UserID = oDSRes.Tables[0].Rows[0]["USER_ID"].ToString();
                                AppInstance.Login_UserName = oDSRes.Tables[0].Rows[0]["USER_NAME"].ToString();
                                b_Result = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing column name in the result row, ends here.
                // errCode is the exception object's hash code, so it varies between runs and
                // cannot be matched against fixed codes.
                errMsg = ex.Message;
                errCode = ex.GetHashCode().ToString();
                b_Result = false;
            }

            return b_Result;
        }

        /// <summary>
        /// Returns true when at least one MAC in lstMac appears in the user's stored LOGIN_INFO.
        /// Example: LOGIN_INFO decrypts to "AA-01;BB-02" and lstMac is ["CC-03","BB-02"]. The split
        /// gives ["AA-01","BB-02"], and "BB-02" matches, so the result is true.
        /// </summary>
        private static bool CheckLoginInfo(DB.DBHandler_Sqlite oDBObj, List<string> lstMac)
        {
            if (lstMac == null || lstMac.Count == 0)
            {
                return false;
            }

            DataSet oDSChk = null;

            string str_SQL = DB.SqlHelper.con_getmac;
            str_SQL = string.Format(str_SQL, SqlText(AppInstance.Login_UserNo));

            // A failed query and an empty result both count as no match, so the caller treats them
            // as a foreign machine.
            if (!oDBObj.dbobj.ExecuteSQL(str_SQL, ref oDSChk) || oDBObj.dbobj.DataSetIsEmpty(oDSChk, true))
            {
                return false;
            }

            // Only the first column of the first row is used, so con_getmac must select LOGIN_INFO
            // as its first column.
            string str_Info = oDSChk.Tables[0].Rows[0][0].ToString();

            if (str_Info == null || str_Info.Length == 0)
            {
                return false;
            }

            str_Info = NetDESHelper.ToDESDecrypt(str_Info, "CHANGEME");
            // The split is exact and case-sensitive. Contains compares whole strings, so MAC text
            // must be formatted identically by GetMacByNetworkInterface here and when
            // LoginForRemote stored it.
            List<string> lstInfo = new List<string>(str_Info.Split(new char[] { ';' }));

            foreach (string str in lstMac)
            {
                if (lstInfo.Contains(str))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Online login. It needs a connection (errCode "2" otherwise) and at least one MAC
        /// (errCode "1000"). It posts the credentials, maps the JSON reply into AppInstance and
        /// then mirrors the user into the local database through SyncUser. The final result is
        /// SyncUser's, so a successful server reply can still return false.
        /// </summary>
        public static bool LoginForRemote(ref string errCode, ref string errMsg)
        {
            bool b_Result = true;

            try
            {
                if (NetUtil.IsConnectInternet())
                {
                    List<string> lstMAC = Utilities.GetMacByNetworkInterface();
                    if (lstMAC != null && lstMAC.Count > 0)
                    {
                        // Example: MACs ["AA-01","BB-02"] become "AA-01;BB-02", which is then
                        // DES-encrypted. This encrypted form, not the URL-encoded one, is later
                        // stored in LOGIN_INFO, which is the value CheckLoginInfo decrypts and
                        // splits on ';'.
                        string str_LoginInfo = string.Join(";", lstMAC.ToArray());
                        str_LoginInfo = NetDESHelper.ToDESEncrypt(str_LoginInfo, "CHANGEME");
                        string str_Password = MD5Helper.MD5EncryptStringFor32(AppInstance.Login_Password).ToUpper();
                        string str_MACAddress = Utilities.UrlEncode(str_LoginInfo);

                        // The server receives the MD5 hex of the password, not the DES form kept
                        // locally. AppInstance.LoginStyle is appended verbatim right after
                        // "nativeLanguage=ZH_CN", so it must carry its own leading separator if it
                        // adds fields.
                        string str_PostData = "mac_address=" + str_MACAddress + "&user_no=" + AppInstance.Login_UserNo + "&password=" + str_Password + "&nativeLanguage=ZH_CN" + AppInstance.LoginStyle;
                        string str_ReData = Utilities.PostData(AppInstance.LoginUrl, str_PostData, Encoding.UTF8, false, "application/x-www-form-urlencoded", "POST", 0);

                        // IsSingleLogin selects the reply shape. SingleLoginResult nests the user
                        // under entity.user, while LoginResult has user_id and user_name directly
                        // on entity. The rest of the mapping is identical.
                        if (AppInstance.IsSingleLogin)
                        {
                            SingleLoginResult sRes = (SingleLoginResult)JsonHelper.DeSerialize(str_ReData, typeof(SingleLoginResult));

                            // Status is upper-cased before comparing, so "ok" also passes. A null
                            // status or entity throws, and the outer catch reports it.
                            if (sRes != null && (Constant.con_netok.Equals(sRes.status.ToUpper()) || "OK".Equals(sRes.status.ToUpper())))
                            {
                                AppInstance.Login_UserID = sRes.entity.user.user_id;
                                AppInstance.Login_UserName = sRes.entity.user.user_name;
                                AppInstance.IsLogin = true;

                                if (sRes.entity.menuFunctionListCode != null && sRes.entity.menuFunctionListCode.Count > 0)
                                {
                                    // Function codes and roles are flattened to comma lists. For
                                    // example, entries F01 and F02 give "F01,F02". An empty or
                                    // missing list clears the value, so rights from an earlier
                                    // login do not carry over.
                                    AppInstance.Function_Code = string.Join(",", sRes.entity.menuFunctionListCode.Select(a => a.function_no).ToArray());
                                }
                                else
                                {
                                    AppInstance.Function_Code = string.Empty;
                                }

                                if (sRes.entity.roleList != null && sRes.entity.roleList.Count > 0)
                                {
                                    AppInstance.Roles = string.Join(",", sRes.entity.roleList.Select(a => a.role_no).ToArray());
                                }
                                else
                                {
                                    AppInstance.Roles = string.Empty;
                                }

                                // IsLogin is already true at this point, even if SyncUser fails
                                // and the method returns false.
                                b_Result = SyncUser(str_LoginInfo, ref errMsg, ref errCode);
                            }
                            else
                            {
                                // When deserialization yields null, errMsg and errCode keep
                                // whatever the caller passed in, and only the return value signals
                                // failure.
                                if (sRes != null)
                                {
                                    errMsg = sRes.message;
                                }
                                b_Result = false;
                            }
                        }
                        else
                        {
                            // Same mapping as the single-login branch, reading the user fields
                            // directly from entity.
                            LoginResult lResult = (LoginResult)JsonHelper.DeSerialize(str_ReData, typeof(LoginResult));

                            if (lResult != null && (Constant.con_netok.Equals(lResult.status.ToUpper()) || "OK".Equals(lResult.status.ToUpper())))
                            {
                                AppInstance.Login_UserID = lResult.entity.user_id;
                                AppInstance.Login_UserName = lResult.entity.user_name;
                                AppInstance.IsLogin = true;

                                if (lResult.entity.menuFunctionListCode != null && lResult.entity.menuFunctionListCode.Count > 0)
                                {
                                    AppInstance.Function_Code = string.Join(",", lResult.entity.menuFunctionListCode.Select(a => a.function_no).ToArray());
                                }
                                else
                                {
                                    AppInstance.Function_Code = string.Empty;
                                }

                                if (lResult.entity.roleList != null && lResult.entity.roleList.Count > 0)
                                {
                                    AppInstance.Roles = string.Join(",", lResult.entity.roleList.Select(a => a.role_no).ToArray());
                                }
                                else
                                {
                                    AppInstance.Roles = string.Empty;
                                }

                                b_Result = SyncUser(str_LoginInfo, ref errMsg, ref errCode);
                            }
                            else
                            {
                                if (lResult != null)
                                {
                                    errMsg = lResult.message;
                                }
                                b_Result = false;
                            }
                        }
                    }
                    else
                    {
                        errMsg = "系统故障，请联系管理员！";
                        errCode = "1000";
                        b_Result = false;
                    }
                }
                else
                {
                    errMsg = "请先连接互联网！";
                    errCode = "2";
                    b_Result = false;
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                errCode = ex.GetHashCode().ToString();
                b_Result = false;
            }

            return b_Result;
        }

        /// <summary>
        /// Makes the local BASE_USERS mirror the user just authenticated online. It first adds the
        /// LOGIN_INFO and FUNCTION_CODE columns if they are missing, then stores the encrypted MAC
        /// list. After that it either inserts a new row or updates codes, roles and password for an
        /// existing one. The column checks must come first because the later statements name those
        /// columns.
        /// </summary>
        private static bool SyncUser(string strMacAddress, ref string errMsg, ref string errCode)
        {
            string str_SQL = "";

            try
            {
                str_SQL = DB.SqlHelper.con_field_exists;
                str_SQL = string.Format(str_SQL, "BASE_USERS", "LOGIN_INFO");
                DataSet oDSChk = null;

                if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL, ref oDSChk))
                {
                    errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                    errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                    return false;
                }

                // Same existence check as in LoginForLocal; a CNT of "0" means LOGIN_INFO must be
                // added before it is written.
                if (oDSChk.Tables[0].Rows[0]["CNT"].ToString().Equals("0"))
                {
                    str_SQL = DB.SqlHelper.con_field_add;
                    str_SQL = string.Format(str_SQL, "BASE_USERS", "LOGIN_INFO", "VARCHAR(255)");

                    if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                    {
                        errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                        errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                        return false;
                    }
                }

                // con_update_usermac is formatted with the MAC string only, so which rows it
                // touches is decided by the SQL text itself.
                str_SQL = DB.SqlHelper.con_update_usermac;
                str_SQL = string.Format(str_SQL, SqlText(strMacAddress));

                if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                {
                    errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                    errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                    return false;
                }

                str_SQL = DB.SqlHelper.con_field_exists;
                str_SQL = string.Format(str_SQL, "BASE_USERS", "FUNCTION_CODE");
                oDSChk = null;

                if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL, ref oDSChk))
                {
                    errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                    errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                    return false;
                }

                // FUNCTION_CODE is added as TEXT because the joined code list can be long.
                if (oDSChk.Tables[0].Rows[0]["CNT"].ToString().Equals("0"))
                {
                    str_SQL = DB.SqlHelper.con_field_add;
                    str_SQL = string.Format(str_SQL, "BASE_USERS", "FUNCTION_CODE", "TEXT");

                    if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                    {
                        errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                        errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                        return false;
                    }
                }

                // Built exactly as in LoginForLocal so that the con_login comparison there matches
                // this stored value.
                string str_Password = MD5Helper.MD5EncryptStringFor32(AppInstance.Login_Password).ToUpper();
                str_Password = NetDESHelper.ToDESEncrypt(str_Password, "CHANGEME");

                // The lookup is by USER_ID, while the update statements below key on USER_NO.
                // Department fields for the insert come from AppInstance as they stand, since the
                // remote reply does not set them.
                if (!AppInstance.localdb.DataIsExists("base_users", "USER_ID = '" + SqlText(AppInstance.Login_UserID) + "'"))
                {
                    str_SQL = "INSERT INTO BASE_USERS (USER_ID, USER_NO, USER_NAME, PASSWORD, DEPT_ID, DEPT_NAME, LOGIN_INFO, FUNCTION_CODE, ROLE_NO) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}')";
                    str_SQL = string.Format(str_SQL, SqlText(AppInstance.Login_UserID), SqlText(AppInstance.Login_UserNo), SqlText(AppInstance.Login_UserName), str_Password, SqlText(AppInstance.Login_Dept_ID), SqlText(AppInstance.Login_Dept_Name), SqlText(strMacAddress), SqlText(AppInstance.Function_Code), SqlText(AppInstance.Roles));

                    // On this path the insert result is returned directly, and errMsg/errCode are
                    // not filled when it fails.
                    return AppInstance.localdb.dbobj.ExecuteSQL(str_SQL);
                }

                str_SQL = DB.SqlHelper.con_update_functioncode;
                // Codes and roles are refreshed on every online login so that offline logins see
                // the latest rights.
                str_SQL = string.Format(str_SQL, SqlText(AppInstance.Login_UserNo), SqlText(AppInstance.Function_Code), SqlText(AppInstance.Roles));

                if (!AppInstance.localdb.dbobj.ExecuteSQL(str_SQL))
                {
                    errMsg = AppInstance.localdb.dbobj.LastDBErrorInfo;
                    errCode = AppInstance.localdb.dbobj.LastDBErrorCode.ToString();
                    return false;
                }

                // The password is written last, so a failure earlier leaves the old local password
                // in place.
                return UpdatePassword(AppInstance.Login_UserNo, str_Password, ref errMsg);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                errCode = ex.GetHashCode().ToString();
                return false;
            }
        }

        /// <summary>
        /// Writes the encrypted password for a user number and treats zero affected rows as failure
        /// with the message "更新失败！". It sets only errMsg, never an error code.
        /// </summary>
        private static bool UpdatePassword(string str_UserNo, string str_Password, ref string errMsg)
        {
            string str_SQL = DB.SqlHelper.con_updatepass;
            str_SQL = string.Format(str_SQL, SqlText(str_UserNo), str_Password);

            int i = 0;
            // i is filled by Execute and read as the affected-row count; if Execute fails without
            // setting it, i stays 0 and the update is reported as failed.
            AppInstance.localdb.Execute(str_SQL, ref i);

            bool b_Result = true;
            if (i == 0)
            {
                errMsg = "更新失败！";
                b_Result = false;
            }

            return b_Result;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside '...' in SQL text, for example ab'c
        /// becomes ab''c. Null is returned unchanged, and string.Format then inserts it as empty
        /// text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
